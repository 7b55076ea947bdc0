// Types that the client's files name without importing the namespace where the one declaration of that name stands.
global using IClientDataConnectionManager = WelreLio.Client.Data.IClientDataConnectionManager;
global using IActivationPreventer = WelreLio.Client.IActivationPreventer;
