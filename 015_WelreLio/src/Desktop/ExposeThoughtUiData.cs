/*
 * Wraps an ExposeAppData value so it can be passed on as thought UI data.
 */
using WelreLio.Client.Interfaces;
using WelreLio.Client.Internal;
using WelreLio.Core.DataExchange;
using WelreLio.Core.BusinessLogic;
using WelreLio.Client;
using WelreLio.Client.Internal.NoteManagement;
using WelreLio.Core;
using WelreLio.Client.Data;
using WelreLio.Sys.Logging;
using WelreLio.Sys.Threading;
using WelreLio.Sys;
using Xwt;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Desktop;
using System.Diagnostics.CodeAnalysis;

namespace WelreLio.Desktop
{
    public class ExposeThoughtUiData
    {
        public ExposeAppData Data { get; set; }

        public ExposeThoughtUiData(ExposeAppData appData)
		{
            // The argument is stored without a null check, and the public setter lets callers
            // replace it later.
            Data = appData;
        }
    }
}
