using System;
using System.Collections.Generic;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_
{
    public sealed class UndoStep
    {
        public Guid Id { get; }
        public string Description{ get; set;}
        public string DescriptionFormat { get; }

        internal IEnumerable<MethodLine> DoLines
        {
            get
            {
                foreach (var method in doLines)
                {
                    yield return method;
                }
            }
        }
        internal IEnumerable<MethodLine> UndoLines
        {
            get
            {
                foreach (var method in undoLines)
                {
                    yield return method;
                }
            }
        }

        public _xxxx_xxxxx_x___xx_x___x Context { get; }
        private readonly List<MethodLine> doLines = new List<MethodLine>();
        private readonly List<MethodLine> undoLines = new List<MethodLine>();


        public UndoStep(string descriptionFormat, params string[] args)
        {
            this.Id = Guid.NewGuid();
            this.Context = new _xxxx_xxxxx_x___xx_x___x();
            this.Description = _x___xx__x_____x__xxxxxx.__xxx_x______x__x_x_x_x(descriptionFormat, args);
            this.DescriptionFormat = descriptionFormat;
        }

        public void SetDescription(string descriptionFormat, params string[] args)
        {
            this.Description = _x___xx__x_____x__xxxxxx.__xxx_x______x__x_x_x_x(descriptionFormat, args);
        }

        /// <summary>
        /// Adding method contecxt.
        /// </summary>
        public void AddDoLine<T>(T argument, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___ action) where T : __xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx
        {
            this.doLines.Add(MethodLine.Create<T>(this, argument, action));
        }

        public void AddDoLine<T>(T argument, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___ action, object value) where T : __xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx
        {
            this.doLines.Add(MethodLine.Create<T>(this, argument, action, value));
        }

        public void AddUndoLine<T>(T argument, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___ action) where T : __xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx
        {
            this.undoLines.Add(MethodLine.Create<T>(this, argument, action));
        }

        public void AddUndoLine<T>(T argument, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___ action, object value) where T : __xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx
        {
            this.undoLines.Add(MethodLine.Create<T>(this, argument, action, value));
        }

        public void Merge(UndoStep other)
        {
            doLines.AddRange(other.DoLines);
            undoLines.AddRange(other.UndoLines);
            this.Context._xx___xx_xx_x______xxx_(other.Context);
        }


    }
}
