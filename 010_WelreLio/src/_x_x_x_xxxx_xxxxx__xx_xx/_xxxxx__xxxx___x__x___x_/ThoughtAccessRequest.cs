/*
 * Immutable request naming a thought within a brain and saying whether it is a removal; the values
 * are set only through the constructor, and the DataMember names give the serialized keys exactly
 * as spelled, including "Brainid".
 */
using System.Runtime.Serialization;

using System;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_
{
    public class ThoughtAccessRequest
    {
        [DataMember(Name = "Brainid")]
        public Guid BrainId { get; }
        [DataMember(Name = "ThoughtId")]
        public Guid ThoughtId { get; }
        [DataMember(Name = "IsRemoval")]
        public bool IsRemoval { get; }

        public ThoughtAccessRequest(Guid brainId, Guid thoughtId, bool isRemoval)
        {
            BrainId = brainId;
            ThoughtId = thoughtId;
            IsRemoval = isRemoval;
        }
    }
}
