namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____
{
    using WelreLio;

    public abstract class RunOnceTask
    {
        // Fields
        private bool _hasRun;
        private readonly global::WelreLio._x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx _reporter;

        // Properties
        public abstract string Name { get; }

        // Constructors
        public RunOnceTask(global::WelreLio._x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx reporter)
        {
            _reporter = reporter;
        }

        // Methods
        public void Run()
        {
            if (_hasRun)
            {
                _reporter._xxx_x_xxxxx_x_xxxx_xx__(global::WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(DecryptString(@",»º¯¬ÖÔÁÃðû¥¸ÁíÅ\", "ºü\u00ADR"), 0, false), global::WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x____.__x__xxx_x_xxxxxx(DecryptString("VxTFg[H&-#1+\u001FC5\u0018öàÿùßÉÞÖÛ¥±\u009F³¯\u0082\u0084\u0080\u0094dlKsnGY[I4.!;", "ãu1\u0087j\n\u0011/¥"), 0, false));
                return;
            }

            _hasRun = true;
            OnRun();
        }

        protected abstract void OnRun();

        private static string DecryptString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
            }

            return new string(chars);
        }
    }
}
