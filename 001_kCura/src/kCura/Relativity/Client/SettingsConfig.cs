/*
 * Reads optional server limits from a settings XML element into nullable properties: array, buffer
 * and pool sizes, depth, message and string sizes, connection retries and a send timeout. The
 * constructor hands the element to PopulateSettingsFromXml. That method uses reflection to find
 * each property by name under a ServerSettings element and parses the text by the property's type.
 * A property stays null when its element is absent, its text will not parse, or no element was
 * given, so callers can tell unset limits from set ones.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace kCura.Relativity.Client
{
    /// <summary>
    /// Contains client settings for RSAPIClient
    /// read from their XML representation.
    /// </summary>
	internal class SettingsConfig
	{
		#region Private variables

		/// <summary>
		/// Null means the setting was not supplied or did not parse.
		/// </summary>
		private int? _maxArrayLength;
		private int? _maxBufferSize;
		private long? _maxBufferPoolSize;
		private int? _maxConnectionRetries;
		private int? _maxDepth;
		private long? _maxReceivedMessageSize;
		private int? _maxStringContentLength;
		private TimeSpan? _sendTimeout;
		
        #endregion

		#region Internal properties

		/// <summary>
		/// Constructs a new settings object, and initializes its properties with key-value pairs from settings XML
		/// </summary>
		/// <param name="settingsXml">The settings XML for a service type + binding type</param>
		internal SettingsConfig(XmlElement settingsXml)
		{
			this.PopulateSettingsFromXml(settingsXml);
		}

		/// <summary>
		/// For each property in the SettingsConfig object, initializes that object from nodes in "settingsXml".
		/// </summary>
		private void PopulateSettingsFromXml(XmlElement settingsXml)
		{
			if (settingsXml != null)
			{
				XmlDocument doc = new XmlDocument();
				// Reparses the element's inner XML as its own document. That inner XML must be
				// well-formed with a single root, or LoadXml throws; the XPath below runs against
				// this copy.
				doc.LoadXml(settingsXml.InnerXml);
				// NonPublic is needed because every settings property is internal. A new property
				// of a handled type becomes readable from XML under its own name with no further
				// code.
				PropertyInfo[] listOfProperties = typeof(SettingsConfig).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				foreach (var prop in listOfProperties)
				{
					// Matches the first element named after the property under any ServerSettings
					// element, case-sensitively. For example, a MaxDepth child holding the text 64
					// sets MaxDepth to 64.
					var currentNode = doc.SelectSingleNode("//ServerSettings/" + prop.Name);
					if (currentNode != null)
					{

						// Unlike the nullable branches, a bool property with unparsable text is
						// forced to false rather than left unset.
						if (prop.PropertyType.Equals(typeof(bool)))
						{
							bool currentPropValue = false;
							//Tries resolving the string value to bool type
							if (Boolean.TryParse(currentNode.InnerText, out currentPropValue))
							{
								prop.SetValue(this, currentPropValue, null);
							}
							else
							{
								prop.SetValue(this, false, null);
							}
						
						}
                        else if (prop.PropertyType.Equals(typeof(int?)))
                        {
                            int currentPropValue = 0;
                            //Tries resolving the string value to int type
                            if (Int32.TryParse(currentNode.InnerText, out currentPropValue))
                            {
                                prop.SetValue(this, currentPropValue, null);
                            }
                        }
                        else if (prop.PropertyType.Equals(typeof(long?)))
                        {
                            long currentPropValue = 0;
                            //Tries resolving the string value to long type
                            if (Int64.TryParse(currentNode.InnerText, out currentPropValue))
                            {
                                prop.SetValue(this, currentPropValue, null);
                            }
                        }
                        else if (prop.PropertyType.Equals(typeof(TimeSpan?)))
                        {
                            TimeSpan currentPropValue = new TimeSpan();
                            //Tries resolving the string value to TimeSpan type
                            if (TimeSpan.TryParse(currentNode.InnerText, out currentPropValue))
                            {
                                prop.SetValue(this, currentPropValue, null);
                            }
                        }
                        else
                        {
                            // Assigns the raw text, which only fits a string-typed property;
                            // SetValue throws for any other type.
                            prop.SetValue(this, currentNode.InnerText, null);
                        }
                    }
				}
			}
		}

        /// <summary>
        /// All eight properties follow one pattern. The getter returns the stored value or null,
        /// and the setter ignores null, so a value once set cannot be cleared and a failed parse
        /// never overwrites it.
        /// </summary>
        internal int? MaxArrayLength
        {
            get
            {
                return _maxArrayLength.HasValue ? _maxArrayLength : null;
            }
            set
            {
                if (value.HasValue)
                {
                    _maxArrayLength = value;
                }
            }
        }
        internal int? MaxBufferSize
        {
            get
            {
                return _maxBufferSize.HasValue ? _maxBufferSize : null;
            }
            set
            {
                if (value.HasValue)
                {
                    _maxBufferSize = value;
                }
            }
        }
        internal long? MaxBufferPoolSize
        {
            get
            {
                return _maxBufferPoolSize.HasValue ? _maxBufferPoolSize : null;
            }
            set
            {
                if (value.HasValue)
                {
                    _maxBufferPoolSize = value;
                }
            }
        }
        internal int? MaxConnectionRetries
        {
            get
            {
                return _maxConnectionRetries.HasValue ? _maxConnectionRetries : null;
            }
            set
            {
                if (value.HasValue)
                {
                    _maxConnectionRetries = value;
                }
            }
        }
        internal int? MaxDepth
        {
            get
            {
                return _maxDepth.HasValue ? _maxDepth : null;
            }
            set
            {
                if (value.HasValue)
                {
                    _maxDepth = value;
                }
            }
        }
        internal long? MaxReceivedMessageSize
        {
            get
            {
                return _maxReceivedMessageSize.HasValue ? _maxReceivedMessageSize : null;
            }
            set
            {
                if (value.HasValue)
                {
                    _maxReceivedMessageSize = value;
                }
            }
        }
        internal int? MaxStringContentLength
        {
            get
            {
                return _maxStringContentLength.HasValue ? _maxStringContentLength : null;
            }
            set
            {
                if (value.HasValue)
                {
                    _maxStringContentLength = value;
                }
            }
        }
        /// <summary>
        /// Parsed with TimeSpan.TryParse, so a bare number counts days: the text 30 means thirty
        /// days, not seconds.
        /// </summary>
        internal TimeSpan? SendTimeout 
        {
            get
            {
                return _sendTimeout.HasValue ? _sendTimeout : null;
            }
            set
            {
                if (value.HasValue)
                {
                    _sendTimeout = value;
                }
            }
        }

		#endregion
	}
}
