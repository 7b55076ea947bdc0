// Gap: hundreds of files call the localization class by its plain name Localization, which names no type where they
// stand; it is WelreLio.___xx_xxx_________xx_x__.Localization (ClientContainer initializes it under this name).
global using Localization = WelreLio.___xx_xxx_________xx_x__.Localization;
