/*
 * Extends the core settings with one mobile value, the id of the last open brain, which is stored
 * under its own key and read or written through the base class.
 */
using System;
using WelreLio.Client.Data;

namespace WelreLio.Client
{
    public class MobileSettings : CoreSettings
    {
        #region Keys

        private static readonly string Mobile_LastOpenBrainId = "mobile.lastopenbrainid";

        #endregion

        public Guid LastOpenBrainId
        {
            get { return GetValue<Guid>( Mobile_LastOpenBrainId ); }
            set { UpdateValue( Mobile_LastOpenBrainId, value ); }
        }

        public MobileSettings( IClientDataConnectionManager clientDataConnectionManager ) : base( clientDataConnectionManager ) { }

        protected override void Initialize()
        {
            base.Initialize();

            // After the base setup, the key is seeded with Guid.Empty as its non-null default.
            InitNonNullableValue( Mobile_LastOpenBrainId, Guid.Empty );
        }

    }
}
