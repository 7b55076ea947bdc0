using System;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using OpenAI.ObjectModels.RequestModels;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
#pragma warning disable

namespace WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_ {
    [DataContract]
    public abstract class EntityBase : IEquatable<EntityBase> {
        [Key]
        [Column("Id")]
        [DataMember(Name = "Id", IsRequired = true)]
        public Guid Id { get; set; }
        public override bool Equals( object? obj) {
            return Equals(obj as EntityBase);
        }

        /// <summary>
        /// Identity rests on Id alone: any two instances with the same Id are equal, whatever their
        /// derived type.
        /// </summary>
        public  bool Equals(EntityBase? other) {
            if (other == null) return false;
            return (Id== other.Id);
        }
        /// <summary>
        /// Id has a public setter; changing it while the instance sits in a hash set or dictionary
        /// breaks lookup.
        /// </summary>
        public override int GetHashCode() {
            return Id.GetHashCode();
        }
    }

}
