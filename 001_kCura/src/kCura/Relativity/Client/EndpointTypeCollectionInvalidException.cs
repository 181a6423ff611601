/*
 * Signals that no endpoint could be settled on. It carries the endpoint types that were wanted
 * and, keyed by string, any exception met for each type while seeking a fully qualified domain
 * name. The internal constructor stores both through PopulateProperties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Exception to describe a failure due to the inability to determine an endpoint.
	/// </summary>
	[Serializable]
	public sealed class EndpointTypeCollectionInvalidException : Exception
	{

		internal EndpointTypeCollectionInvalidException(string message, IList<EndpointType> desiredTypes, Dictionary<string,Dictionary<EndpointType, Exception>> endpointExceptions)
			: base(message)
		{
			PopulateProperties(desiredTypes, endpointExceptions);
		}

		private void PopulateProperties(IList<EndpointType> desiredTypes, Dictionary<string, Dictionary<EndpointType, Exception>> endpointExceptions)
		{
			// Copies the types into a new list, so later changes to the caller's list do not show
			// here; a null list makes the List constructor throw ArgumentNullException.
			DesiredEndpointTypes = new List<EndpointType>(desiredTypes);
			// The dictionary is kept by reference rather than copied, so the caller's later
			// changes to it stay visible.
			EndpointTypeExceptions = endpointExceptions;
		}

		private EndpointTypeCollectionInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }

		/// <summary>
		/// Collection of desired endpoint types.
		/// </summary>
		public IEnumerable<EndpointType> DesiredEndpointTypes { get; internal set; }

		/// <summary>
		/// Dictionary describing the endpoints that were desired paired up with any encountered issues when attempting
		/// to retrieve a Fully Qualified Domain Name for that endpoint.
		/// </summary>
		public Dictionary<string, Dictionary<EndpointType, Exception>> EndpointTypeExceptions { get; internal set; }
	}
}
