/*
 * Finds integrity tasks in this assembly by reflection when constructed, then runs them against
 * one brain in Go. Brain-wide tasks run first, then entity tasks for a fixed list of entity types.
 * Each task gets its own connection, which is saved once that task finishes. All tasks share one
 * DataIntegrityRunContext that gathers issues, messages and evicted ids, and those ids raise one
 * data-changed event at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelreLio.Client.DataIntegrity.Tasks;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Undo;

namespace WelreLio.Client.DataIntegrity
{
	public sealed class DataIntegrityTaskRunner
	{
		private readonly IDependencyResolver dependencyResolver;
		private readonly IBrainDataConnectionManager brainDataConnectionManager;
		private readonly PlatformInfo platformInfo;
		private readonly UndoRedoManager undoRedoManager;
		/// <summary>
		/// Maps an entity type to its task instances, each paired with its single process method.
		/// </summary>
		private readonly Dictionary<Type, Dictionary<object, MethodInfo>> entityTaskRegistry = new Dictionary<Type, Dictionary<object, MethodInfo>>();
		/// <summary>
		/// Brain-wide tasks in discovery order, each an instance paired with its method that takes
		/// only the run context.
		/// </summary>
		private readonly List<Tuple<object, MethodInfo>> brainTaskRegistry = new List<Tuple<object, MethodInfo>>();

		public DataIntegrityTaskRunner(IDependencyResolver dependencyResolver, IBrainDataConnectionManager brainDataConnectionManager, PlatformInfo platformInfo, UndoRedoManager undoRedoManager)
		{
			this.dependencyResolver = dependencyResolver;
			this.brainDataConnectionManager = brainDataConnectionManager;
			this.platformInfo = platformInfo;
			this.undoRedoManager = undoRedoManager;
			foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
			{
				DiscoverEntityTasks(type);
				DiscoverBrainTasks(type);
			}
		}

		private void DiscoverBrainTasks(Type type)
		{
			// Matches any non-abstract type with exactly one public void method taking only
			// DataIntegrityRunContext. Two such methods throw, and none skips the type.
			if (type.IsAbstract)
				return;
			var methods = type.GetMethods().Where(m => m.IsPublic && m.ReturnType == typeof(void)).ToList();
			if (methods.Count == 0)
				return;
			var taskMethods = methods.Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(DataIntegrityRunContext)).ToList();
			if (taskMethods.Count == 0)
				return;
			if (taskMethods.Count > 1)
				throw new Exception($"More than one task process method found on {type}");
			var taskMethod = taskMethods.Single();
			var taskInstance = dependencyResolver.Resolve(type);
			brainTaskRegistry.Add(new Tuple<object, MethodInfo>(taskInstance, taskMethod));
		}

		private void DiscoverEntityTasks(Type type)
		{
			// Only types whose base type has generic arguments go on, e.g.
			// EmptyAttachmentIdDataIntegrityTask over EmptyIdDataIntegrityTask<Attachment>. The
			// open EmptyIdDataIntegrityTask<T> is skipped.
			if(type.ContainsGenericParameters || type.BaseType?.GenericTypeArguments.Length == 0)
				return;
			var methods = type.GetMethods().Where(m => m.IsPublic && m.ReturnType == typeof(void)).ToList();
			if (methods.Count == 0)
				return;
			var taskMethods = methods.Where(m => m.GetParameters().Length == 2 && m.GetParameters()[0].ParameterType == typeof(DataIntegrityRunContext) && m.GetParameters()[1].ParameterType.IsSubclassOf(typeof(SyncEntityBase))).ToList();
			if (taskMethods.Count == 0)
				return;
			if (taskMethods.Count > 1)
				throw new Exception($"More than one task process method found on {type}");
			var taskMethod = taskMethods.Single();
			// The key is the declared second parameter type, so Process(runContext, Thought) is
			// filed under Thought.
			var entityType = taskMethod.GetParameters()[1].ParameterType;
			if (!entityTaskRegistry.ContainsKey(entityType))
				entityTaskRegistry.Add(entityType, new Dictionary<object, MethodInfo>());
			var taskInstance = dependencyResolver.Resolve(type);
			entityTaskRegistry[entityType].Add(taskInstance, taskMethod);
		}

		public Tuple<List<DataIntegrityIssue>, List<string>> Go(ExtendedBrainInfo brain)
		{
			// File system event processing stays paused for the whole run and resumes when the
			// handle is disposed.
			using (dependencyResolver.Resolve<FileSystemEventProcessor>().GetPauseHandle())
			{
				var runContext = new DataIntegrityRunContext(brain, platformInfo, undoRedoManager);
				var paramArray = new object[] { runContext };
				foreach (var registration in brainTaskRegistry)
				{
					using (var conn = brainDataConnectionManager.GetConnection(runContext.AccessContext))
					{
						runContext.UseDataConnection(conn, () =>
						{
							registration.Item2.Invoke(registration.Item1, paramArray);
						});
						// Saved per task, so one task's changes are committed before the next task
						// opens its connection.
						conn.SaveChanges();
					}
				}
				// Entity types run in this order; a task registered for a type not listed here
				// never runs.
				ProcessType<Attachment>(runContext);
				ProcessType<BrainSetting>(runContext);
				ProcessType<BrainUser>(runContext);
				ProcessType<CalendarEvent>(runContext);
				ProcessType<FieldDefinition>(runContext);
				ProcessType<FieldInstance>(runContext);
				ProcessType<Link>(runContext);
				ProcessType<ModificationLog>(runContext);
				ProcessType<SyncPoint>(runContext);
				ProcessType<Thought>(runContext);
				ProcessType<Tombstone>(runContext);
				// The event fires only when some task recorded an id, so a clean run raises none.
				if (runContext.Evictor.HasData())
					EventBus.FireDataChanged(new DataChangedEventArgs(runContext.Evictor));
				// The message set is copied into a list, one entry per distinct text.
				return new Tuple<List<DataIntegrityIssue>, List<string>>(runContext.Issues, runContext.Messages.ToList());
			}
		}

		private void ProcessType<T>(DataIntegrityRunContext runContext) where T : SyncEntityBase, new()
		{
			// With no task for T, its entities are not even enumerated.
			if (!entityTaskRegistry.ContainsKey(typeof(T)))
				return;
			foreach (var registration in entityTaskRegistry[typeof(T)])
			{
				using (var conn = brainDataConnectionManager.GetConnection(runContext.AccessContext))
				{
					runContext.UseDataConnection(conn, () =>
					{
						// Each registered task walks every T in the brain again, on its own
						// connection.
						foreach (var entity in conn.EnumerateAllInBrain<T>())
						{
							var paramArray = new object[] { runContext, entity };
							registration.Value.Invoke(registration.Key, paramArray);
						}
					});
					conn.SaveChanges();
				}
			}
		}
	}
}
