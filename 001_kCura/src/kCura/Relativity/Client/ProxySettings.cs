using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// This class is deprecated.  Refer to the documentation for the RSAPIClient.
	/// </summary>
	[Obsolete("This class is deprecated.  Refer to the documentation for the RSAPIClient.", false)]
	public abstract class ProxySettings
	{
		#region "Fields"

		private string _certificateFindValue;
		private int? _maxArrayLength;
		private int? _maxBufferSize;
		private long? _maxBufferPoolSize;
		private int? _maxConnectionRetries;
		private int? _maxDepth;
		private long? _maxReceivedMessageSize;
		private int? _maxStringContentLength;
		private TimeSpan? _sendTimeout;

		private readonly string _defaultCertificateFindValue;
		private readonly int _defaultMaxArrayLength;
		private readonly int _defaultMaxBufferSize;
		private readonly long _defaultMaxBufferPoolSize;
		private readonly int _defaultMaxConnectionRetries;
		private readonly int _defaultMaxDepth;
		private readonly long _defaultMaxReceivedMessageSize;
		private readonly int _defaultMaxStringContentLength;
		private readonly TimeSpan _defaultSendTimeout;

		#endregion "Fields"

		#region "Constructors"

		// Internal so that only types within this assembly can derive from this class.
		internal ProxySettings()
		{
			_defaultCertificateFindValue = "";
			_defaultMaxArrayLength = 1000000;
			_defaultMaxBufferSize = 104857600;
			_defaultMaxBufferPoolSize = 104857600;
			_defaultMaxConnectionRetries = 5;
			_defaultMaxDepth = 200;
			_defaultMaxReceivedMessageSize = 104857600;
			_defaultMaxStringContentLength = 104857600;
			_defaultSendTimeout = new TimeSpan(0, 10, 0);
			CertificateValidation = true;
		}

		internal ProxySettings(
			string newCertFindVal,
			bool newCertValidation,
			int newMaxArrayLen,
			int newMaxBufferSize,
			long newMaxBufferPoolSize,
			int newMaxConnectionRetries,
			int newMaxDepth,
			long newMaxReceivedMsgSize,
			int newMaxStrContentLen,
			TimeSpan newSendTimeout)
		{
			_defaultCertificateFindValue = newCertFindVal;
			_defaultMaxArrayLength = newMaxArrayLen;
			_defaultMaxBufferSize = newMaxBufferSize;
			_defaultMaxBufferPoolSize = newMaxBufferPoolSize;
			_defaultMaxConnectionRetries = newMaxConnectionRetries;
			_defaultMaxDepth = newMaxDepth;
			_defaultMaxReceivedMessageSize = newMaxReceivedMsgSize;
			_defaultMaxStringContentLength = newMaxStrContentLen;
			_defaultSendTimeout = newSendTimeout;

			CertificateValidation = newCertValidation;
		}

		#endregion "Constructors"

		#region "Properties"

		[Obsolete("This has been deprecated.")]
		public string CertificateFindValue
		{
			get
			{
				if (_certificateFindValue != null)
				{
					return _certificateFindValue;
				}

				return _defaultCertificateFindValue;
			}
			set
			{
				if (value != null)
				{
					_certificateFindValue = value;
				}
			}
		}

		/// <summary>
		/// Determines whether or not to disable chain trust validation.
		/// </summary>
		public bool CertificateValidation { get; set; }

		public string UpnIdentity { get; set; }

		/// <summary>
		/// Defines the maximum number of array elements that may be deserialized.
		/// </summary>
		[Obsolete("This has been deprecated.  Settings will be copied from the server configuration.")]
		public int? MaxArrayLength
		{
			get
			{
				if (_maxArrayLength != null)
				{
					return _maxArrayLength;
				}

				return _defaultMaxArrayLength;
			}
			set
			{
				if (value != null)
				{
					_maxArrayLength = value;
				}
			}
		}

		/// <summary>
		/// Defines the maximum size, in bytes, that can be received and buffered by the channel.
		/// </summary>
		[Obsolete("This has been deprecated.  Settings will be copied from the server configuration.")]
		public int? MaxBufferSize
		{
			get
			{
				if (_maxBufferSize != null)
				{
					return _maxBufferSize;
				}

				return _defaultMaxBufferSize;
			}
			set
			{
				if (value != null)
				{
					_maxBufferSize = value;
				}
			}
		}

		/// <summary>
		/// Defines the maximum amount of memory, in bytes, that is available to the buffer manager.
		/// </summary>
		[Obsolete("This has been deprecated.  Settings will be copied from the server configuration.")]
		public long? MaxBufferPoolSize
		{
			get
			{
				if (_maxBufferPoolSize != null)
				{
					return _maxBufferPoolSize;
				}

				return _defaultMaxBufferPoolSize;
			}
			set
			{
				if (value != null)
				{
					_maxBufferPoolSize = value;
				}
			}
		}

		/// <summary>
		/// Defines the maximum number of retry attempts made when attempting to connect to the Relativity server.  Set to 0 for no retries allowed.
		/// </summary>
		public int? MaxConnectionRetries
		{
			get
			{
				if (_maxConnectionRetries != null)
				{
					return _maxConnectionRetries;
				}

				return _defaultMaxConnectionRetries;
			}
			set
			{
				if (value != null)
				{
					_maxConnectionRetries = value;
				}
			}
		}

		/// <summary>
		/// The maximum nested node depth.
		/// </summary>
		[Obsolete("This has been deprecated.  Settings will be copied from the server configuration.")]
		public int? MaxDepth
		{
			get
			{
				if (_maxDepth != null)
				{
					return _maxDepth;
				}

				return _defaultMaxDepth;
			}
			set
			{
				if (value != null)
				{
					_maxDepth = value;
				}
			}
		}

		/// <summary>
		/// Defines the maximum size for a message that can be received on a channel configured with this binding.
		/// </summary>
		[Obsolete("This has been deprecated.  Settings will be copied from the server configuration.")]
		public long? MaxReceivedMessageSize
		{
			get
			{
				if (_maxReceivedMessageSize != null)
				{
					return _maxReceivedMessageSize;
				}

				return _defaultMaxReceivedMessageSize;
			}
			set
			{
				if (value != null)
				{
					_maxReceivedMessageSize = value;
				}
			}
		}

		/// <summary>
		/// The maximum size, in bytes, for a string content stored in the XmlDictionaryReader object.
		/// </summary>
		[Obsolete("This has been deprecated.  Settings will be copied from the server configuration.")]
		public int? MaxStringContentLength
		{
			get
			{
				if (_maxStringContentLength != null)
				{
					return _maxStringContentLength;
				}

				return _defaultMaxStringContentLength;
			}
			set
			{
				if (value != null)
				{
					_maxStringContentLength = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the SendTimeout.
		/// </summary>
		[Obsolete("This has been deprecated.  The SendTimeout is set to the value of the ReceiveTimeout on the server.")]
		public TimeSpan? SendTimeout
		{
			get
			{
				if (_sendTimeout != null)
				{
					return _sendTimeout;
				}

				return _defaultSendTimeout;
			}
			set
			{
				if (value != null)
				{
					_sendTimeout = value;
				}
			}
		}

		#endregion "Properties"
	}

	/// <summary>
	/// This class is deprecated.  Refer to the documentation for the RSAPIClient.
	/// </summary>
	[Obsolete("This class is deprecated.  Refer to the documentation for the RSAPIClient.", false)]
	public sealed class ArtifactManagerSettings : ProxySettings
	{
		#region "Constructors"

		public ArtifactManagerSettings()
		{
		}

		#endregion "Constructors"
	}
}
