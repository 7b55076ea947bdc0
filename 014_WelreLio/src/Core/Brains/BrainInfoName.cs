// Join: BrainInfo is the brain header under another name (the two BrainInfo copies of 014 are copies of
// BrainHeader); its users name it by its simple name through usings that no file fills.
global using BrainInfo = WelreLio.Core.Brains.BrainHeader;
