// Join: the file type accessor (WindowsFileTypeAccessor.cs) implements the UI's contract (015 Design/WidgetHelper.cs) and
// lists its FileType (015 Design/WidgetHelperTypes.cs) under the names the file uses.
global using IFileTypeAccessor = WelreLio.Design.IFileTypeAccessor;
global using FileTypeInfo = WelreLio.Design.FileType;
