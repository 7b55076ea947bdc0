using System;
using System.Collections.Generic;
using WelreLio.Sys;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    /// <summary>
    /// Represents changes to be made during synchronization.
    /// </summary>
    public class SyncChangeSet
    {
        /// <summary>
        /// Dictionary of Ḅrain IDs and names for creation.
        /// </summary>
        public Dictionary<Guid, string> ____x_xxxxxxx__x___x_x_x { get; set; }

        /// <summary>
        /// Dictionary of Field Definition IDs, Field Definition IDs, and names for update.
        /// </summary>
        public Dictionary<Guid, string> _x_x___x____xx__xxx_xx_ { get; set; }

        /// <summary>
        /// Dictionary of Field Definition IDs and data type names for deletion.
        /// </summary>
        public Dictionary<Guid, string> __xx_xx_xx___x__x__x__x { get; set; }

        /// <summary>
        /// Dictionary of idea and Ḅrain IDs and note textsfor_creation and update.
        /// </summary>
        public Dictionary<Guid, string> ___x__xxxxxxxxx__x____x_ { get; set; }

        /// <summary>
        /// Dictionary of idea and Ḅrain IDs and sanitation textsfor_creation and update.
        /// </summary>
        public Dictionary<Guid, string> _x_xxxxxxx______xxxx_xx_ { get; set; }

        /// <summary>
        /// Dictionary of idea and Ḅrain IDsto___append___to___text.
        /// </summary>
        public Dictionary<Guid, string> _xx_xxx__xx_xxxx_x__x { get; set; }

        /// <summary>
        /// Dictionary of idea and Ḅrain IDs andindices_separator.
        /// </summary>
        public Dictionary<Guid, string> __x__xx_x_x_x_x_x__x____ { get; set; }

        /// <summary>
        /// Sandbox Ḅrain ID.
        /// </summary>
        public Guid _x_xxx______x_x_x_xxx_xx { get; set; }

        /// <summary>
        /// Initializes a new instance of the synchronization changes class.
        /// </summary>
        public SyncChangeSet()
        {
            ____x_xxxxxxx__x___x_x_x = new Dictionary<Guid, string>();
            _x_x___x____xx__xxx_xx_ = new Dictionary<Guid, string>();
            __xx_xx_xx___x__x__x__x = new Dictionary<Guid, string>();
            ___x__xxxxxxxxx__x____x_ = new Dictionary<Guid, string>();
            _x_xxxxxxx______xxxx_xx_ = new Dictionary<Guid, string>();
            _xx_xxx__xx_xxxx_x__x = new Dictionary<Guid, string>();
            __x__xx_x_x_x_x_x__x____ = new Dictionary<Guid, string>();
            _x_xxx______x_x_x_xxx_xx = Guid.Empty;
        }

        /// <summary>
        /// Gets a value indicating whether any changes are left to be made.
        /// </summary>
        public bool __xxx_x_x_xx___xxx_xx_xx
        {
            get
            {
                return
                    ____x_xxxxxxx__x___x_x_x.Count > 0 ||
                    ___x__xxxxxxxxx__x____x_.Count > 0 ||
                    _x_x___x____xx__xxx_xx_.Count > 0 ||
                    __xx_xx_xx___x__x__x__x.Count > 0 ||
                    _x_xxxxxxx______xxxx_xx_.Count > 0 ||
                    _xx_xxx__xx_xxxx_x__x.Count > 0 ||
                    __x__xx_x_x_x_x_x__x____.Count > 0;
            }
        }
    }

    /// <summary>
    /// To be used if dependency injection is available.
    /// </summary>
    public sealed class TinyIoCContainerResolver :
        IDependencyResolver
    {
        private readonly TinyIoC.TinyIoCContainer _container;

        /// <summary>
        /// Initializes a new instance of the TinyIoCContainerResolver class.
        /// </summary> 
        /// <param name="_x_xx_____x____x">container.</param>
        public TinyIoCContainerResolver(
            TinyIoC.TinyIoCContainer _x_xx_____x____x)
        {
            _container = _x_xx_____x____x;
        }

        /// <summary>
        /// Resolves the class for the given type.
        /// </summary>
        /// <typeparam name="T">
        /// T.
        /// </typeparam>
        /// <returns>
        /// The sought T.
        /// </returns>
        public T Resolve<T>()
            where T : class
        {
            return _container.Resolve<T>();
        }

        /// <summary>
        /// Resolves the class for the given type.
        /// </summary>
        /// <param name="_xxx_x_x____xxx__x__xx_">
        /// Class type.
        /// </param>
        /// <returns>
        /// The sought class.
        /// </returns>
        public object Resolve(Type _xxx_x_x____xxx__x__xx_)
        {
            return _container.Resolve(_xxx_x_x____xxx__x__xx_);
        }
    }

    /// <summary>
    /// Event Arguments for Progress events.
    /// </summary>
    public class ProgressEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the Text for this Event.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Initializes a new instance of the ProgressEventArgs class.
        /// </summary>
        /// <param name="_x_x_xxx____x_xxx_____x">The Text ot the Event.</param>
        public ProgressEventArgs(string _x_x_xxx____x_xxx_____x)
        {
            Text = _x_x_xxx____x_xxx_____x;
        }
    }

    /// <summary>
    /// Return value for creation and duplication functions.
    /// </summary>
    public class CreationResult
    {
        /// <summary>
        /// Gets the Id of the created element.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Gets the Ḅrain Id of the created element.
        /// </summary>
        public Guid BrainId { get; }

        /// <summary>
        /// Gets a value indicating whether a ournal was created or saved.
        /// </summary>
        public bool _x_xx__xxxxx___x_x____x { get; }

        /// <summary>
        /// Initializes a new instance of the CreationResult class.
        /// </summary>
        /// <param name="_x_x___x__xx___xxxxxxxxx">Id of created idea.</param>
        /// <param name="_xx_x______xxx__x____x__">Ḅrain ID of created idea.</param>
        /// <param name="__xx__xxxxx__xxx____xxx_">Whether a ournal was created or saved.</param>
        public CreationResult(Guid _x_x___x__xx___xxxxxxxxx, Guid _xx_x______xxx__x____x__, bool __xx__xxxxx__xxx____xxx_ = false)
        {
            Id = _x_x___x__xx___xxxxxxxxx;
            BrainId = _xx_x______xxx__x____x__;
            _x_xx__xxxxx___x_x____x = __xx__xxxxx__xxx____xxx_;
        }
    }
}
