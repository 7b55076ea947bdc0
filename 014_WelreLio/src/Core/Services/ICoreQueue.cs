/*
 * Declares a queue of QueueItem records. Handlers register as Action callbacks through Subscribe,
 * and Enqueue adds an item with a high-priority flag.
 */
using Text = System.Text;
using IO = System.IO;
using Threading = System.Threading;
using Globalization = System.Globalization;
using Generic = System.Collections.Generic;
using Xml = System.Xml;
using System;

using WelreLio;

namespace WelreLio.Core.Services {

	public interface ICoreQueue  {
		void Subscribe(System.Action<WelreLio.Core.Model.Records.QueueItem> handler);
		void Enqueue(WelreLio.Core.Model.Records.QueueItem item, bool highPriority);
	}

}
