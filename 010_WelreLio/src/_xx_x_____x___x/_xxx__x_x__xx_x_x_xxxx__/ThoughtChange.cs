/*
 * Carries a brain Guid, a thought Guid and a removal flag, with DataMember names; BrainId is
 * serialized as Brainid. The only constructor requires all three values.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__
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
