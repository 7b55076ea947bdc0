// BrainColor is called from files of the client, the core and the UI (FromArgb, ToArgb, A/R/G/B, ==);
// no file declares it: it is the colour that WelreLio.Graphics.ArgbColor holds, so one struct serves them all.
global using BrainColor = WelreLio.Graphics.ArgbColor;
