/*
 * Shows a modal form for switching a task between Task, Consultation and ConsultationAndTaskToDo.
 * Init has to run before UpdateTaskSection because it creates the labels and radio buttons that
 * the update writes to. UpdateTaskSection hides the radio for the task's current kind and
 * preselects another one, so the choice always differs from the current kind. The description
 * label follows the active radio through the group's change event. OK sends the chosen kind to
 * TaskService.ChangeTaskKind and disposes the dialog.
 */
using System;
using System.Threading.Tasks;
using Xwt;
using WelreLio;

using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Tasks;

namespace WelreLio.Desktop
{
	public class TaskKindDialog : FormDialog
	{
		private TaskService _taskService;
		private TaskRecord _task;

		private Label _titleLabel;
		private Label _descriptionLabel;

		private RadioButtonGroup _kindGroup;
		private RadioButton _taskRadio;
		private RadioButton _consultationRadio;
		private RadioButton _consultationAndTaskRadio;
		/// <summary>
		/// Any state other than the two consultation radios maps to TaskKind.Task, including no
		/// active button.
		/// </summary>
		private TaskKind SelectedKind
		{
			get
			{
				if (_kindGroup.ActiveRadioButton == _consultationRadio)
					return TaskKind.Consultation;
				else if (_kindGroup.ActiveRadioButton == _consultationAndTaskRadio)
					return TaskKind.ConsultationAndTaskToDo;
				else
					return TaskKind.Task;
			}
		}

		private int _dialogWidth = 400;

		/// <summary>
		/// A field initializer can only call a static member, which is why Unscramble is static.
		/// </summary>
		private string _dialogTitle = Localizer.Translate(Unscramble("\u00160\u0001\u000B\u0001\u0012RÀâðöøÃæÝÕ¦\u008D¹¶²\u008A\u008BÝ®k}|r",""),0,false);

		public TaskKindDialog(TaskService taskService, TaskRecord task)
		{
			_taskService = taskService;
			_task = task;
			Init();
			UpdateTaskSection(task);

			AddCancelButton();
			AddOkButton(ApplyKind);
		}

		private void ApplyKind()
		{
			// The record is cast to Entity to read its Id for the service call. Disposing right
			// after means the dialog is not reused.
			_taskService.ChangeTaskKind(SelectedKind, ((Entity)_task).Id);
			Dispose();
		}

		/// <summary>
		/// Uses the same XOR scheme as in ParticipantPickerDialog: seed is the sum of the first
		/// four key chars, and each char is XORed with (seed + index*7) % 255.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			return new string(chars);
		}

		private void UpdateTaskSection(TaskRecord task)
		{
			_task = task;

			// The task name is passed as a format argument to the translation.
			_titleLabel.Text = Localizer.Translate(Unscramble("",""), _task.Name);

			// Each branch hides the radio for the kind the task already has and activates a
			// different one. For example, a Consultation task preselects Task and hides
			// Consultation.
			if (_task.Kind == TaskKind.Task)
			{
				_taskRadio.Visible = false;
				_consultationRadio.Active = true;
			}
			else if (_task.Kind == TaskKind.ConsultationAndTaskToDo)
			{
				_taskRadio.Active = true;
				_consultationAndTaskRadio.Visible = false;
			}
			else if (_task.Kind == TaskKind.Consultation)
			{
				_taskRadio.Active = true;
				_consultationRadio.Visible = false;
			}
			else
				throw new Exception(Unscramble("¯\u0083\u0082\u009Aocu8tOCP\u001B", "") + _task.Kind.ToString());

			// The description is set again here because the radio preselection above changes
			// SelectedKind.
			UpdateDescription();
		}

		private void Init()
		{
			Title = _dialogTitle;
			Width = _dialogWidth;

			_titleLabel = new AppLabel();

			_kindGroup = new RadioButtonGroup();
			_taskRadio = new AppRadioButton(Localizer.Translate(Unscramble("EanzrC\u0005qQ!))0\u0017\n\u0004\u0015<\u0016çáûü\u008CçßÅÓ¤\u00A0", "£\rùV"),0,false)) { Group = _kindGroup, MarginLeft = 20 };
			_consultationRadio = new AppRadioButton(Localizer.Translate(Unscramble("", "7ø\u0018_v\"E"),0,false)) { Group = _kindGroup, MarginLeft = 20 };
			_consultationAndTaskRadio = new AppRadioButton(Localizer.Translate(Unscramble("ÝÉÆÂÚÛí\u0089¹¹±\u0081\u0088¿\u0092mnUq~JBS\u0015\u0016(7", "Cnùíh')84A"),0,false)) { Group = _kindGroup };
			// Leaves 100 pixels for margins, so with the default 400 the label asks for 300.
			_descriptionLabel = new AppLabel() { Wrap = WrapMode.Word, MarginLeft = 20, MarginRight = 20, WidthRequest = _dialogWidth - 100 };
			var box = new VBox();
			var radioBox = new Xwt.HBox() { MarginBottom = 20 };
			box.PackStart(_titleLabel);
			radioBox.PackStart(_taskRadio);
			radioBox.PackStart(_consultationRadio);
			radioBox.PackStart(_consultationAndTaskRadio);
			box.PackStart(radioBox);
			box.PackStart(_descriptionLabel);

			// Keeps the description in step with every later radio change.
			_kindGroup.ActiveRadioButtonChanged += (sender, e) =>
			{
				UpdateDescription();
			};
			// Fills the description once before any task is applied, so the label is never empty.
			UpdateDescription();

			Content = box;
		}

		private void UpdateDescription()
		{
			if (SelectedKind == TaskKind.Consultation)
				_descriptionLabel.Text = Localizer.Translate(Unscramble("ÇãðôðÁ\u0083÷Ó£§·²\u0095\u008C\u0082\u0097¾kh|xy\u000BxJJ$\u000C*%>\u0016\u0002\u0002\réèà", "§Ôú÷¿½ÒèÙâ|ùû@1½è±9:7418Ò"),0,false);
			else if (SelectedKind == TaskKind.ConsultationAndTaskToDo)
				_descriptionLabel.Text = Localizer.Translate(Unscramble("", "<}Ò\rd\u009E$Ø?N\""),0,false);
			else
				_descriptionLabel.Text = Localizer.Translate(Unscramble("\u001C6\u0007\u0001\u001B\u001C¬ÊøöðÂÉøÓ¯¬\u008B¿¼\u0088\u0084\u0095×Og}{|HoWJ#5'%(\n\u0005\u001F", ""),0,false);
		}
	}
}
