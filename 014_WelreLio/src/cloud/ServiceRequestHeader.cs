using System;
using System.Security.Cryptography;

using Newtonsoft.Json;

using WelreLio.Graphics;
using WelreLio.Cloud;
using WelreLio.Cloud.Models;




namespace WelreLio.Cloud
{
	/// <summary>
	/// Fully described information about the request of a service against the server.
	/// </summary>
	public sealed class ServiceRequestHeader
	{
		/// <summary>
		/// Sets the account identifier.
		/// </summary>
		/// <value>
		/// The account identifier.
		/// </value>
		public System.String AccountId { get; set; }

		/// <summary>
		/// Sets the mac for this header.
		/// </summary>
		/// <value>
		/// The mac.
		/// </value>
		public System.String Mac { get; set; }

		/// <summary>
		/// Sets the services.
		/// </summary>
		/// <value>
		/// The services.
		/// </value>
		public System.Collections.Generic.List<System.String> Services { get; set; }

		/// <summary>
		/// Sets the body of the request.
		/// </summary>
		/// <value>
		/// The body.
		/// </value>
		public System.String Body { get; set; }

		/// <summary>
		/// Gets the task of the body .
		/// </summary>
		/// <value>
		/// The task.
		/// </value>
		public System.Threading.Tasks.Task<System.String> BodyTask { get { return _bodyCompletionSource.Task; } }

		private readonly System.Threading.Tasks.TaskCompletionSource<System.String> _bodyCompletionSource = new System.Threading.Tasks.TaskCompletionSource<System.String>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceRequestHeader"/> class.
		/// </summary>
		/// <param name="accountId">Account identifier.</param>
		/// <param name="mac">The mac.</param>
		/// <param name="services">The services.</param>
        public ServiceRequestHeader(
			System.String accountId,
            System.String mac,
            params System.String[] services)
		{

			AccountId = accountId;
			Mac = mac;
			Services = System.Linq.Enumerable.ToList(services);
		}
	}
}
