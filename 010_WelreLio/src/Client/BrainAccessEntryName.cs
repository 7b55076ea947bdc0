// Join: the brain access entry stands in eight copies; the built one is the client database's row
// ClientBrainAccessEntry (brain, accessor and access type, as the client's message handlers fill it), which the
// client's files name by its simple name through usings that no file fills.
global using BrainAccessEntry = WelreLio.Client.Model.ClientBrainAccessEntry;
