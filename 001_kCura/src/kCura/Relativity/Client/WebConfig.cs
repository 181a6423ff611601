/*
 * Wraps two settings objects, one for artifact-manager connections and one for file transfer,
 * behind read-only properties. Each nested class either takes a settings object as given or starts
 * from a fresh one and overlays values read from a named section of the application configuration
 * file. The overlay matches each public property of the settings type against the section's keys
 * by exact name and converts the text according to the property's type. Properties with no
 * matching key keep whatever the settings constructor set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Reflection;
using System.Configuration;

namespace kCura.Relativity.Client
{
	class WebConfig
	{
		#region "Nested Classes"

		internal class ArtifactManager
		{
			#region "Members"

			private ArtifactManagerSettings _settings;

			#endregion

			#region "Constructors"

			/// <summary>
			/// Initializes a new instance of the ArtifactManager Web Config settings class.
			/// </summary>
			/// <param name="settings">The <see cref="ArtifactManagerSettings"/> to use</param>
			internal ArtifactManager(ArtifactManagerSettings settings)
			{
				// No configuration is read on this path; the supplied object is used as is, and a
				// null here makes every property getter throw NullReferenceException.
				this._settings = settings;
			}

			/// <summary>
			/// Initializes a new instance of the ArtifactManager Web Config settings class.
			/// </summary>
			internal ArtifactManager()
			{
				// Default when no valid settings supplied
				this._settings = new ArtifactManagerSettings();

				// Runs after the fresh settings object exists, so values found in the section
				// replace its defaults and everything else is left alone.
				PopulateSettingsFromAppConfig("kCura.ArtifactManager.Client.Config");
			}


			#endregion

			#region "Private Methods"

			private void PopulateSettingsFromAppConfig(string sectionName)
			{
				// GetSection returns null when the section is not declared in the configuration; a
				// section whose handler does not yield an IDictionary makes this cast throw
				// InvalidCastException.
				IDictionary applicationSettings = (IDictionary)System.Configuration.ConfigurationManager.GetSection(sectionName);

				if (applicationSettings == null)
				{
					// Replace with a non-null empty dictionary if null (i.e. not defined)
					applicationSettings = new Dictionary<string, object>();
				}

				// Keys are matched against property names with ordinal, case-sensitive string
				// equality, so a key of maxdepth does not set MaxDepth.
				IEnumerable<string> names = applicationSettings.Keys.Cast<string>();

				foreach (PropertyInfo pi in typeof(ArtifactManagerSettings).GetProperties())
				{
					if (names.Contains(pi.Name))
					{
						if (pi.PropertyType.Equals(typeof(bool)))
						{
							bool result = false;

							// bool.TryParse accepts only true or false in any casing, with
							// surrounding whitespace; any other text, such as 1 or yes, sets the
							// property to false instead of leaving its previous value.
							if (bool.TryParse(applicationSettings[pi.Name].ToString(), out result))
							{
								pi.SetValue(this._settings, result, null);
							}
							else
							{
								// Sets the default for Certificate Validation
								pi.SetValue(this._settings, false, null);
							}
						}
						else if (pi.PropertyType.Equals(typeof(int?)))
						{
							int result = 0;

							// A boxed int is accepted by an int? property; text that fails to
							// parse, such as 10MB, leaves the earlier value untouched, unlike the
							// bool case.
							if (int.TryParse(applicationSettings[pi.Name].ToString(), out result))
							{
								pi.SetValue(this._settings, result, null);
							}
						}
						else if (pi.PropertyType.Equals(typeof(long?)))
						{
							long result = 0;

							if (long.TryParse(applicationSettings[pi.Name].ToString(), out result))
							{
								pi.SetValue(this._settings, result, null);
							}
						}
						else if (pi.PropertyType.Equals(typeof(TimeSpan?)))
						{
							TimeSpan result = new TimeSpan();

							// For example 00:01:30 parses to ninety seconds, and a bare 5 parses
							// as five days.
							if (TimeSpan.TryParse(applicationSettings[pi.Name].ToString(), out result))
							{
								pi.SetValue(this._settings, result, null);
							}
						}
						else
						{
							// Any other property type gets the raw section value; that works for
							// string properties fed from text, but a value of a different type
							// makes SetValue throw ArgumentException.
							pi.SetValue(this._settings, applicationSettings[pi.Name], null);
						}
					}
				}
			}

			#endregion

			#region "Public Properties"

			internal string CertificateFindValue
			{
				get { return this._settings.CertificateFindValue; }
			}

			internal bool CertificateValidation
			{
				get { return this._settings.CertificateValidation; }
			}

			internal int MaxArrayLength
			{
				// Value on the nullable setting throws InvalidOperationException when it has no
				// value, so these getters rely on the settings object or the section supplying
				// one.
				get { return this._settings.MaxArrayLength.Value; }
			}

			internal int MaxBufferSize
			{
				get { return this._settings.MaxBufferSize.Value; }
			}
			
			internal Int64 MaxBufferPoolSize
			{
				get { return this._settings.MaxBufferPoolSize.Value; }
			}
			
			internal int MaxConnectionRetries
			{
				get { return this._settings.MaxConnectionRetries.Value; }
			}
			internal int MaxDepth
			{
				get { return this._settings.MaxDepth.Value; }
			}

			internal Int64 MaxReceivedMessageSize
			{
				get { return this._settings.MaxReceivedMessageSize.Value; }
			}

			internal int MaxStringContentLength
			{
				get { return this._settings.MaxStringContentLength.Value; }
			}

			internal TimeSpan SendTimeout
			{
				get { return this._settings.SendTimeout.Value; }
			}

			#endregion
		}

		/// <summary>
		/// Same construction and overlay rules as ArtifactManager, applied to FileTransferSettings
		/// and its own configuration section; a change to one parser is not reflected in the other.
		/// </summary>
		internal class FileTransfer
		{
			#region "Members"

			private FileTransferSettings _settings;

			#endregion

			#region "Constructors"

			/// <summary>
			/// Initializes a new instance of the FileTransfer Web Config settings class.
			/// </summary>
			/// <param name="settings">The <see cref="FileTransferSettings"/> to use</param>
			internal FileTransfer(FileTransferSettings settings)
			{
				this._settings = settings;
			}

			/// <summary>
			/// Initializes a new instance of the FileTransfer Web Config settings class.
			/// </summary>
			internal FileTransfer()
			{
				// Default when no valid settings supplied
				this._settings = new FileTransferSettings();

				PopulateSettingsFromAppConfig("kCura.FileTransfer.Client.Config");
			}


			#endregion

			#region "Private Methods"

			private void PopulateSettingsFromAppConfig(string sectionName)
			{
				IDictionary applicationSettings = (IDictionary)System.Configuration.ConfigurationManager.GetSection(sectionName);

				if (applicationSettings == null)
				{
					// Replace with a non-null empty dictionary if null (i.e. not defined)
					applicationSettings = new Dictionary<string, object>();
				}

				IEnumerable<string> names = applicationSettings.Keys.Cast<string>();

				foreach (PropertyInfo pi in typeof(FileTransferSettings).GetProperties())
				{
					if (names.Contains(pi.Name))
					{
						if (pi.PropertyType.Equals(typeof(bool)))
						{
							bool result = false;

							if (bool.TryParse(applicationSettings[pi.Name].ToString(), out result))
							{
								pi.SetValue(this._settings, result, null);
							}
							else
							{
								// Sets the default for Certificate Validation
								pi.SetValue(this._settings, false, null);
							}
						}
						else if (pi.PropertyType.Equals(typeof(int?)))
						{
							int result = 0;

							if (int.TryParse(applicationSettings[pi.Name].ToString(), out result))
							{
								pi.SetValue(this._settings, result, null);
							}
						}
						else if (pi.PropertyType.Equals(typeof(long?)))
						{
							long result = 0;

							if (long.TryParse(applicationSettings[pi.Name].ToString(), out result))
							{
								pi.SetValue(this._settings, result, null);
							}
						}
						else if (pi.PropertyType.Equals(typeof(TimeSpan?)))
						{
							TimeSpan result = new TimeSpan();

							if (TimeSpan.TryParse(applicationSettings[pi.Name].ToString(), out result))
							{
								pi.SetValue(this._settings, result, null);
							}
						}
						else
						{
							pi.SetValue(this._settings, applicationSettings[pi.Name], null);
						}
					}
				}
			}

			#endregion

			#region "Public Properties"

			internal string CertificateFindValue
			{
				get { return this._settings.CertificateFindValue; }
			}

			internal bool CertificateValidation
			{
				get { return this._settings.CertificateValidation; }
			}

			internal int MaxArrayLength
			{
				get { return this._settings.MaxArrayLength.Value; }
			}

			internal int MaxBufferSize
			{
				get { return this._settings.MaxBufferSize.Value; }
			}

			internal Int64 MaxBufferPoolSize
			{
				get { return this._settings.MaxBufferPoolSize.Value; }
			}

			internal int MaxConnectionRetries
			{
				get { return this._settings.MaxConnectionRetries.Value; }
			}

			internal int MaxDepth
			{
				get { return this._settings.MaxDepth.Value; }
			}

			internal Int64 MaxReceivedMessageSize
			{
				get { return this._settings.MaxReceivedMessageSize.Value; }
			}

			internal int MaxStringContentLength
			{
				get { return this._settings.MaxStringContentLength.Value; }
			}

			/// <summary>
			/// Like the other nullable-backed getters here, this throws InvalidOperationException
			/// if neither the settings constructor nor the section gave the setting a value.
			/// </summary>
			internal TimeSpan SendTimeout
			{
				get { return this._settings.SendTimeout.Value; }
			}

			#endregion
		}

		#endregion
	}
}
