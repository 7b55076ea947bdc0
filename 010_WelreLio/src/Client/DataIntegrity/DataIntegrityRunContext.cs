/*
 * Per-run state shared by every task in one integrity run: the brain, collected issues and
 * messages, an Evictor of changed ids, and the connection and transaction of whichever task is
 * running. The runner opens one connection per task and installs it through UseDataConnection, so
 * tasks reach it through DataConnection and BrainTransaction.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Undo;

namespace WelreLio.Client.DataIntegrity
{
	internal sealed class DataIntegrityRunContext
	{
		public AccessContext AccessContext => Brain.AccessContext;
		public ExtendedBrainInfo Brain { get; }
		public List<DataIntegrityIssue> Issues { get; } = new List<DataIntegrityIssue>();
		public BrainDataConnection DataConnection { get; private set; }
		public BrainTransaction BrainTransaction { get; private set; }
		public Evictor Evictor { get; }
		/// <summary>
		/// A set, so a message added for many entities is returned only once.
		/// </summary>
		public HashSet<string> Messages { get; } = new HashSet<string>();

		private PlatformInfo platformInfo;
		private UndoRedoManager undoRedoManager;

		public DataIntegrityRunContext(ExtendedBrainInfo brain, PlatformInfo platformInfo, UndoRedoManager undoRedoManager)
		{
			Brain = brain;
			this.platformInfo = platformInfo;
			this.undoRedoManager = undoRedoManager;
			Evictor = Evictor.Create(brain.Id);
		}

		private void SetDataConnection(BrainDataConnection conn)
		{
			DataConnection = conn;
			BrainTransaction = conn != null ? new BrainTransaction(platformInfo.EnvironmentType, Brain.AccessContext, undoRedoManager, DataChangeReason.None, conn) : null;
		}

		internal void UseDataConnection(BrainDataConnection conn, Action action)
		{
			SetDataConnection(conn);
			action();
			SetDataConnection(null);
		}
	}
}
