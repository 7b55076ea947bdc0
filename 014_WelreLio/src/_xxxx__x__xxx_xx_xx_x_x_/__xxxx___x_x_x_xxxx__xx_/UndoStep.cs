/*
 * Groups the operations of one undoable change. AddDoLine and AddUndoLine append MethodLines owned
 * by this step to two separate ordered lists, which are exposed read-only through the DoLines and
 * UndoLines iterators. Each step gets a new Guid and its own ResultAccumulator Context. Its
 * Description is built from a format and arguments by _x___xx__x_____x__xxxxxx.GetText. Merge
 * folds another step into this one by appending its lines and merging its Context.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_
{
    public sealed class UndoStep
    {
        public Guid Id { get; }
        public string Description{ get; set;}
        /// <summary>
        /// Set only by the constructor; SetDescription replaces Description but keeps this first
        /// format.
        /// </summary>
        public string DescriptionFormat { get; }

        /// <summary>
        /// Yields from the live list rather than from a copy, so adding lines to this step while a
        /// caller is still enumerating makes List's enumerator throw.
        /// </summary>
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

        public WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x.ResultAccumulator Context { get; }
        private readonly List<MethodLine> doLines = new List<MethodLine>();
        private readonly List<MethodLine> undoLines = new List<MethodLine>();


        public UndoStep(string descriptionFormat, params string[] args)
        {
            this.Id = Guid.NewGuid();
            this.Context = new WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x.ResultAccumulator();
            this.Description = _x___xx__x_____x__xxxxxx.GetText(descriptionFormat, args);
            this.DescriptionFormat = descriptionFormat;
        }

        public void SetDescription(string descriptionFormat, params string[] args)
        {
            this.Description = _x___xx__x_____x__xxxxxx.GetText(descriptionFormat, args);
        }

        /// <summary>
        /// Adding method contecxt.
        /// </summary>
        public void AddDoLine<T>(T argument, WelreLio.Core.Model.ChangeOperation action) where T : WelreLio.Core.Model.SyncEntityBase
        {
            this.doLines.Add(MethodLine.Create<T>(this, argument, action));
        }

        public void AddDoLine<T>(T argument, WelreLio.Core.Model.ChangeOperation action, object value) where T : WelreLio.Core.Model.SyncEntityBase
        {
            this.doLines.Add(MethodLine.Create<T>(this, argument, action, value));
        }

        public void AddUndoLine<T>(T argument, WelreLio.Core.Model.ChangeOperation action) where T : WelreLio.Core.Model.SyncEntityBase
        {
            this.undoLines.Add(MethodLine.Create<T>(this, argument, action));
        }

        public void AddUndoLine<T>(T argument, WelreLio.Core.Model.ChangeOperation action, object value) where T : WelreLio.Core.Model.SyncEntityBase
        {
            this.undoLines.Add(MethodLine.Create<T>(this, argument, action, value));
        }

        /// <summary>
        /// Appends the other step's lines after this step's lines, in their existing order. The
        /// moved MethodLines keep the other step as their Owner, and its line lists are not
        /// cleared.
        /// </summary>
        public void Merge(UndoStep other)
        {
            doLines.AddRange(other.DoLines);
            undoLines.AddRange(other.UndoLines);
            this.Context.Merge(other.Context);
        }


    }
}
