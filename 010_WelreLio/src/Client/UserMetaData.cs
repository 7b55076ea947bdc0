/*
 * Data-contract shape of a user's stored metadata, with five serialized members under fixed names
 * and a constant file name. InferredUserKey is excluded from serialization and can only be set
 * through SetInferredUserKey, so a deserialized instance holds 0 there until that call.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.Client
{
	[DataContract]
	public sealed class UserMetaData
	{
		public static readonly string FILE_NAME = "User.meta";

		[DataMember(Name = "UserId")]
		public Guid UserId { get; set; }

		[DataMember(Name = "Username")]
		public string Username { get; set; }

		[DataMember(Name = "FirstName")]
		public string FirstName { get; set; }

		[DataMember(Name = "LastName")]
		public string LastName { get; set; }

		[DataMember(Name = "EmailAddress")]
		public string EmailAddress { get; set; }

		[IgnoreDataMember]
		public int InferredUserKey { get; private set; }

		public void SetInferredUserKey(int userKey)
		{
			InferredUserKey = userKey;
		}
	}
}
