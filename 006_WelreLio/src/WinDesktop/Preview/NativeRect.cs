namespace WelreLio.WinDesktop.Preview
{
    /// <summary>
    /// A rectangle given by its four edge coordinates, so Right and Bottom are positions rather
    /// than width and height.
    /// </summary>
    public struct NativeRect
    {
        public int Left
        {
            get;
            set;
        }

        public int Top
        {
            get;
            set;
        }

        public int Right
        {
            get;
            set;
        }

        public int Bottom
        {
            get;
            set;
        }

        public NativeRect(int left, int top, int right, int bottom)
        {
            // Clearing the struct first lets the constructor assign through the auto-property
            // setters.
            this = default(NativeRect);
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }
    }
}
