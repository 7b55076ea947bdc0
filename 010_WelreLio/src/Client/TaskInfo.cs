/*
 * Wraps a TaskData record together with the task's owner, server logic, connector, execution
 * state, storage, priority and display values. Id, Name, ParentId, CreationDateTime and State read
 * from the wrapped TaskData, the Name and ParentId setters write into it, and ApplyUpdate forwards
 * updates to it. Every other value is held on TaskInfo itself.
 */
using System;
using JetBrains.Annotations;
using WelreLio.Client.Services;
using WelreLio.Common;
using WelreLio.Common.IO;
using WelreLio.Common.Model;
using WelreLio.Common.Model.Data;


namespace WelreLio.Client
{

	/// <summary>
	/// Class that an ServerLogic will use internally and copy properties to, when adding new task info
	/// </summary>
	public class TaskInfo
	{
		[NotNull]
		private TaskData _taskData;

		public Guid Id
		{
			get { return _taskData.Id; }
		}

		public string Name
		{
			get { return _taskData.Name; }
			set { _taskData.Name = value; }
		}

		public Guid ParentId
		{
			get { return _taskData.ParentId; }
			set { _taskData.ParentId = value; }
		}

		public DateTime CreationDateTime
		{
			get { return _taskData.CreationDateTime; }
		}

		[NotNull]
		public TaskState State
		{
			get { return _taskData.State; }
		}

		public TaskPriority Priority { get; set; }
		public Guid OwnerId { get; private set; }


		[NotNull]
		public ServerLogicBase ServerLogic { get; private set; }

		[NotNull]
		public ServerLogicConnector Connector { get; private set; }

		[CanBeNull]
		public TaskExecutionState ExecutionState { get; private set; }

		[NotNull]
		public TaskStorage Storage { get; private set; }


		public TaskInfo(TaskData taskData, Guid ownerId, ServerLogicBase serverLogic,
			ServerLogicConnector connector, TaskExecutionState executionState, TaskStorage storage,
			TaskPriority priority, bool isSilent, string description, TaskOrigin origin)
		{
			_taskData = taskData;
			OwnerId = ownerId;
			ServerLogic = serverLogic;
			Connector = connector;
			ExecutionState = executionState;
			Storage = storage;
			Priority = priority;
			IsSilent = isSilent;
			Description = description;
			Origin = origin;
		}


		/// <summary>
		/// Replaces the execution state with a new Pending one that keeps the task id, scheduled
		/// time, interval, retry delay and timeout and passes 1 in the remaining position. It reads
		/// the current ExecutionState, so it must not be called while that is null.
		/// </summary>
		public void ResetExecutionState()
		{
			ExecutionState = new TaskExecutionState(ExecutionState.TaskId,
				ExecutionState.ScheduledTime,
				ExecutionState.Interval,
				ExecutionState.RetryDelay,
				ExecutionStatus.Pending, 1, ExecutionState.Timeout);
		}

		public bool IsLocal
		{
			// True only when the server logic is a LocalServerLogic or a subclass of it.
			get { return ServerLogic is LocalServerLogic; }
		}


		/// <summary>
		/// Maps each TaskPriority value one to one onto a TaskPriorityLevel; any other value, such
		/// as an undefined integer cast to the enum, throws an Exception.
		/// </summary>
		public TaskPriorityLevel PriorityLevel { get {
			switch (Priority)
			{
			case TaskPriority.Low:
				return TaskPriorityLevel.Low;
			case TaskPriority.Normal:
				return TaskPriorityLevel.Normal;
			case TaskPriority.High:
				return TaskPriorityLevel.High;
			default:
				throw new Exception(Decrypt("GwE_^P_7/5x\u001D\u0014\u000C\u001D\u0015ÑýñãëÖ", "5`\u0015g\rZr¸ñ"));
			}
		} }


		public bool IsSilent { get; }
		public string Description { get; }
		public TaskOrigin Origin { get; }


		public void ApplyUpdate(TaskUpdate update)
		{
			_taskData.ApplyUpdate(update);
		}





		/// <summary>
		/// Seeds from the sum of key's first four characters and XORs each character with (seed +
		/// index * 7) % 255.
		/// </summary>
		private static String Decrypt(String text, String key)
		{
			char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (Int32 index = 0; index < chars.Length; index++)
			{
				chars[index] = (Char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new String(chars);
		}
	}
}
