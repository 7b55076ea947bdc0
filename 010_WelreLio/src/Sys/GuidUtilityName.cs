// GuidUtility is called from files in WelreLio.Sys, WelreLio.Common and WelreLio.Utilities; one class serves them all.
global using GuidUtility = WelreLio.Sys.GuidUtility;
