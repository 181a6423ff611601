namespace Relativity.SDK.ProxyDiagnostic.ServiceTests
{
	using System;
	using System.Collections.Generic;

	using kCura.Relativity.Client;

	/// <summary>
	/// Tries to build an ArtifactManagerProxy for one endpoint type and reports success or the
	/// exception that stopped it.
	/// </summary>
	internal class ProxyCreateTest : ITest
	{
		#region Instance Fields

			// certificate find value for targeted site
			private readonly string _certificateFindValue;

			// endpoint type to test
			private readonly EndpointType _endpointType;

			// user password
			private readonly string _password;

			// server to use for RSAPI target
			private readonly string _server;

			// user name
			private readonly string _username;

		#endregion Instance Fields

		#region Constructors

			/// <summary>
			/// Initializes a new instance of ProxyCreateTest
			/// </summary>
			/// <param name="server">Server for targeted instance</param>
			/// <param name="endpointType"><see cref="EndpointType"/> to test"/></param>
			/// <param name="username">User name for authentication</param>
			/// <param name="password">User password for authentication</param>
			/// <param name="testInput">Test input object</param>
			internal ProxyCreateTest(string server, EndpointType endpointType, string username, string password, TestInputs.TestInput testInput)
			{
				// Only the certificate find value is taken from the test input; its proxy and
				// event-capture flag are ignored by this test.
				this._certificateFindValue = testInput.CertificateFindValue;
				this._endpointType = endpointType;
				this._password = password;
				this._server = server;
				this._username = username;
			}

		#endregion Constructors

		#region Public Methods and Operators

			/// <summary>
			/// Set only when proxy creation succeeds; ResetChannelPool and FindRSAPIClient need it
			/// to be non-null.
			/// </summary>
			public ArtifactManagerProxy Proxy { get; private set; }
			public TestResult Run()
			{
				return this.Run(this._server, this._endpointType, this._username, this._password, this._certificateFindValue);
			}

		#endregion Public Methods and Operators

		#region Methods

				/// <summary>
				/// Run an RSAPI Test
				/// </summary>
				/// <param name="server">Server name</param>
				/// <param name="endpointType"><see cref="EndpointType"/> to test</param>
				/// <param name="username">User name for authentication</param>
				/// <param name="password">User password for authentication</param>
				/// <param name="certificateFindValue">Certificate find value to verify before granting permission</param>
				/// <returns><see cref="TestResult"/></returns>
				private TestResult Run(string server, EndpointType endpointType, string username, string password, string certificateFindValue)
				{
					// If the collection exception holds no entry for this endpoint type, the
					// exception itself is the failure.
					TestResult result = null;

					try
					{
						this.Proxy = ProxyFactory.CreateProxy(server, endpointType, username, password, certificateFindValue);
						result = new TestResult(endpointType, true, new List<ServiceOperationFailedEventArgs>(), new string[] { "ArtifactManagerProxy created." });
					}
					catch (EndpointTypeCollectionInvalidException ex)
					{
						// The exception groups failures by a string key and then by endpoint type;
						// only the failure for the endpoint under test is reported.
						foreach (KeyValuePair<string, Dictionary<EndpointType, Exception>> endpointTypeExceptionPair in ex.EndpointTypeExceptions)
						{
							foreach (KeyValuePair<EndpointType, Exception> endpointException in endpointTypeExceptionPair.Value)
							{
								if (endpointException.Key == endpointType)
								{
									result = new TestResult(endpointType, new List<ServiceOperationFailedEventArgs>(), endpointException.Value);
									// This break only leaves the inner loop, so a later key with
									// the same endpoint type overwrites the result.
									break;
								}
							}
						}
						if (result == null)
						{
							result = new TestResult(endpointType, new List<ServiceOperationFailedEventArgs>(), ex);
						}
					}
					catch (Exception ex)
					{
						// Any other failure, including argument errors from the factory, becomes a
						// failed result instead of propagating.
						result = new TestResult(endpointType, new List<ServiceOperationFailedEventArgs>(), ex);
					}

					return result;
				}

		#endregion Methods

		// Using reflection, this tests to clear the RSAPIClient channel pool associated with the service created by RSAPI Diag Tool proxy
		public void ResetChannelPool()
		{
			try
			{
				// Walks the proxy's private wrapper chain by reflection, so renaming any of the
				// private members it looks for silently disables the reset.
				var rsapiInstance = FindRSAPIClient();

				//Find the "Item" getter (which is there becuase the nonpublic ClientList class implements IEnumerator
				foreach (var method in rsapiInstance.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty))
				{
					if (method.Name == "get_Item")
					{
						//Get the parametery you want (indexer members is not this case, but in the interest of completness)
						object[] args = { 0 };

						//Get the actual RSAPIServiceProxy OR the ArtifactManagerProxy object
						var value = method.Invoke(rsapiInstance, args);

						//Find the private field "_channelPool" where it is contained (Note: Could also use the propertyp "ChannelPool")
						foreach (var field in value.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.GetProperty))
						{
							// Matched by exact private field name; if no field matches, nothing is
							// cleared and no error is raised.
							if (field.Name == "_channelPool")
							{
								//Find the "Clear" method of the KeyedCollection implementation 
								foreach (var callMethod in field.FieldType.GetMethods())
								{
									if (callMethod.Name == "Clear")
									{
										//The value output of the GetValue is the actual object, so you just need to call Invoke on it
										object objValue = field.GetValue(value);
										// Every public method named Clear on the pool type is
										// invoked, so an overload taking arguments would throw
										// here and be swallowed below.
										callMethod.Invoke(objValue, null);
									}
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				//It is totally fine to suppress the exception - at worst it will just cause extra unused channels
			}
		}

		// Start with an ArtifactManagerProxy and walk down until an RSAPIClient instance is found
		// Need to loop because ArtifactManagerProxy is just a wrapper that contains an inner proxy we don't have access to in this context
		private RSAPIClient FindRSAPIClient()
		{
			// Throws NullReferenceException if Proxy was never set; ResetChannelPool catches it.
			var innerProxyOrRSAPIInstance = (object)Proxy;

			// If some wrapper has no get_Inner getter the loop never advances, so this never
			// terminates; a null inner value throws instead.
			while (innerProxyOrRSAPIInstance.GetType() != typeof(RSAPIClient))
			{
				//Find the getter for the "Inner" (which is not publicized)
				foreach (var method in innerProxyOrRSAPIInstance.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty))
				{
					if (method.Name == "get_Inner")
					{
						//Get the actual RSAPIServiceProxy OR the ArtifactManagerProxy object
						innerProxyOrRSAPIInstance = method.Invoke(innerProxyOrRSAPIInstance, null);
						break;
					}
				}
			}

			// Reached only when the exact type is RSAPIClient; a subclass would not stop the loop.
			return (RSAPIClient)innerProxyOrRSAPIInstance;
		}
	}
}
