namespace WelreLio._x____xx_x__x_____x__
{
    public class FileSystemEvent
    {
        public string Path { get; set; }
        public __x_x_x______xxxx ChangeType { get; set; }
    }
}
