/*
 * Shows a modal form for adding a participant to the task given by id. It lists the users already
 * taking part in that task, with their company names. A combo box offers the active users who are
 * not yet participants. OK stores the chosen user in SelectedUser and closes. When no candidates
 * remain, the combo is disabled and the only button just closes.
 */
using System;
using Xwt;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using WelreLio;
using WelreLio.Core;
using WelreLio.Tasks.Data;

namespace WelreLio.Desktop
{
	public class ParticipantPickerDialog : FormDialog
	{
		public TaskUser SelectedUser { get; set; }

		public ParticipantPickerDialog(Guid taskId)
		{
			Title = Localizer.Translate(Unscramble("","h^@£>o"),0,false);
			Width = 400;

			var p = new VBox();
			p.Margin = 10;
			this.Content = p;
			p.PackStart(new AppLabel(Localizer.Translate(Unscramble("Z¨¾¶¡Sq¢\u0019]\u0010(D¿;DOD-'+@'÷§z{£g¸Ll","Än£\u0014=" ),0,false)));

			var r = new AppComboBox();

			p.PackStart(r);

			// Rows holding TaskUser.NoUserId are left out, so placeholder participations neither
			// appear in the summary nor block any candidate.
			var participantIds = TaskStore.Current.Participations.Where(_ => _.TaskId == taskId && _.UserId != TaskUser.NoUserId).Select(_ => _.UserId).ToList();
			var companies = TaskStore.Current.GetCompanies();


			if (participantIds.Count > 0)
			{
				string summary = Localizer.Translate(Unscramble("/\u001B\u0018ìèé»ßËÅÞËÚ\u0087®·´\u0097\u0087\u0084ÙªnhRtNE_@W++\u00129\u0002\u0007\u001A\u0018\t÷",""),0,false) + Environment.NewLine;
				foreach (var userId in participantIds)
				{
					// Single throws if a participation points to a missing user or to a duplicated
					// id, and the same holds for the company lookup below.
					var user = TaskStore.Current.Users.Single(_ => _.Id == userId);
					var company = companies.Single(_ => _.CompanyId == user.CompanyId);
					summary += Unscramble("âéð÷þ\u20C7Ì", "É|\u0094ç\u0096\u00A0");
					summary += user.Name;
					summary += Unscramble("FE", "");
					summary += company.Name;
					summary += Unscramble("r", "°\u001BLC7In§/");
					summary += Environment.NewLine;
				}
				p.PackStart(new AppLabel() { Text = summary, MarginTop = 10 });
			}

			// Inactive users and users who already take part are left out, so nobody can be added
			// twice.
			var candidates = TaskStore.Current.Users.Where(_ => _.IsActive && !participantIds.Contains(_.Id)).ToList();

			foreach (var _ in candidates)
			{
				var company = companies.Single(c => c.CompanyId == _.CompanyId);
				r.Items.Add(_.Name + Unscramble("rq", "Ä=*&V\u0097H") + company.Name + Unscramble("Þ", ""));
			}
			// With no candidates, the combo shows one message item and is disabled, so index 0
			// never stands for a user.
			if(candidates.Count == 0)
			{
				r.Items.Add(Localizer.Translate(Unscramble("})&\":;M)\u0019\u0017\u0010õèÕøÁÆÅÙÊë\u0082¼\u009B\u0085\u008C\u0086\u0082\u0094jbrv`KLYH*?!",  "\"yi4\u00060\u0093¡»T\u000B"),0,false));
				r.Sensitive = false;
			}


			r.SelectedIndex = 0;
			if (candidates.Count > 0)
			{
				AddCancelButton();
				// Cancel and an OK that selects a user are offered only when there is someone to
				// pick.
				AddOkButton(() =>
				{
					// Combo items were added in the same order as candidates, so the selected
					// index picks the matching user.
					SelectedUser = candidates.ElementAt(r.SelectedIndex);
					Close();
				});
			}
			else
			{
				AddOkButton(Localizer.Translate(Unscramble("læÎáUC­F\u0005'#)%.4*9*muº&",  "iÍÀ]d"),0,false), () =>
				{
					Close();
				});
			}
		}

		/// <summary>
		/// Each char is XORed with (seed + index*7) % 255, where seed is the sum of the first four
		/// key chars. For example, with seed 300 the char at index 0 is XORed with 45 and the one
		/// at index 1 with 52.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			return new string(chars);
		}
	}
}
