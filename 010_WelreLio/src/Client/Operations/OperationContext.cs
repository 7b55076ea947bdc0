/*
 * Holds the state that operation steps share while editing a brain, plus change records whose undo
 * and redo commands each run at most once. An OperationContext takes a settings snapshot when it
 * is built. RunInTransaction then installs a transaction and a matching editor, runs the action,
 * and clears both. As a result, Editor is non-null only while an action runs normally.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using WelreLio.Client.Operations;
using WelreLio.Core;
using WelreLio.Core.Transactions;
using WelreLio.Core.Changes;
using WelreLio.Core.Synchronization;

namespace WelreLio.Client.Operations
{
	internal abstract class OperationStep
	{
		public abstract void Apply(OperationContext context);

		protected OperationStep()
		{
		}
	}
	public abstract class RunOnceCommand
	{
		public abstract string Name
		{
			get;
		}

		private bool _executed;

		private readonly MessageService _messageService;

		protected abstract void OnExecute();

		public RunOnceCommand(MessageService messageService)
		{
			_messageService = messageService;
		}

		/// <summary>
		/// The flag is set before OnExecute runs, so a command whose OnExecute throws still counts
		/// as executed. Repeat calls show a localized message and do nothing else.
		/// </summary>
		public void Execute()
		{
			if (_executed)
			{
				_messageService.ShowMessage(TextResources.
					                                   Localize(DecodeString(
						                                   "", 
						                                   ""), 0, false), TextResources.
					                                   Localize(DecodeString(
						                                   "JthBc_LZ!?=/\u001BG1\u0014\nìãýÛÍÚÊ×Ù½\u009B·«\u0086\u0088\u009C\u0098\u0099`OwjCUGEH*%?", 
						                                   ""), 0, false));
			}
			else
			{
				_executed = true;
				OnExecute();
			}
		}

		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
	public sealed class ChangeRecord
	{
		public string Title
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public ChangeKind Kind
		{
			get;
			set;
		}

		public RunOnceCommand UndoCommand
		{
			get;
			set;
		}

		public RunOnceCommand RedoCommand
		{
			get;
			set;
		}

		public ChangeRecord()
		{
		}
	}
	internal sealed class OperationContext
	{
		public Brain Brain => Session.Brain;

		public BrainSession Session
		{
			get;
		}

		private BrainStore _store;

		public BrainTransaction CurrentTransaction
		{
			get;
			private set;
		}

		private ChangeJournal _changeJournal;

		public BrainEditor Editor
		{
			get;
			private set;
		}

		public List<ChangeRecord> Records
		{
			get;
		} = new List<ChangeRecord>();

		public SessionSnapshot Snapshot { get; }

		public HashSet<string> ProcessedIds { get; } = new HashSet<string>();

		public OperationContext(BrainSession session, 
			BrainStore store, 
			ChangeJournal changeJournal)
		{
			Session = session;
			_store = store;
			_changeJournal = changeJournal;
			Snapshot = SessionSnapshot.Capture
				(session.Settings);
		}

		/// <summary>
		/// A null transaction clears both properties. Otherwise a new editor is built over the
		/// store's connection with ChangeSource.Local, so each transaction gets its own editor.
		/// </summary>
		private void SetTransaction(BrainTransaction
			transaction)
		{
			CurrentTransaction = transaction;
			Editor = transaction is not null 
				? new BrainEditor(_store
					.Connection, 
						Session.Brain, 
						_changeJournal, 
						ChangeSource.Local, 
						transaction)
				: null;
		}

		/// <summary>
		/// A nested call would clear the outer transaction and editor when it returns. No
		/// try/finally wraps action, so if it throws, CurrentTransaction and Editor stay set.
		/// </summary>
		internal void RunInTransaction(BrainTransaction
			                                transaction, 
			                                Action action)
		{
			SetTransaction(transaction);
			action();
			SetTransaction(null);
		}
	}
}
