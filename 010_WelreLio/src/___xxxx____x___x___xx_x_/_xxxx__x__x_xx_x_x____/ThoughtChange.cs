/*
 * Carries one thought change in a brain, an addition or a removal per IsRemoval, and BrainId
 * serializes under the differently cased member name Brainid.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____
{
	public class ThoughtChange
	{
		[DataMember(Name = "Brainid")]
		public Guid BrainId { get; set; }

		[DataMember(Name = "ThoughtId")]
		public Guid ThoughtId { get; set; }

		[DataMember(Name = "IsRemoval")]
		public bool IsRemoval { get; set; }

		public ThoughtChange(Guid brainId, Guid thoughtId, bool isRemoval)
		{
			BrainId = brainId;
			ThoughtId = thoughtId;
			IsRemoval = isRemoval;
		}
	}
}
