/*
 * Client artifact whose Name, Client Number, Status and read-only Client Domain Status each keep a
 * private cache. The cache is filled from the field through the indexer only while it looks
 * unloaded. Setters write both the cache and the field through SetFieldValue, so a later get
 * returns the set value without another read. A FieldNotFoundException during a read is swallowed,
 * and the getter returns whatever the cache already holds.
 */
using System;
using kCura.Relativity.Client.DTOs.Attributes;

namespace kCura.Relativity.Client.DTOs
{
	[Artifact("Client", "System", "Name")]
	public class Client : Artifact
	{
		private string _name;
		private string _clientNumber;
		private Choice _status;
		private bool? _tenancyStatus;

		public Client()
			: this(0)
		{
		}

		public Client(int artifactID)
			: base(artifactID)
		{
			ArtifactTypeID = 5;
			ArtifactTypeName = "Client";
			IsStatic = true;
		}

		#region "Fields" 

		[Field("Name", FieldType.FixedLengthText, 210)]
		public string Name
		{
			get
			{
				// A whitespace-only string also counts as unloaded, so after setting a blank name
				// every get reads the field again.
				if (string.IsNullOrWhiteSpace(_name))
				{
					try
					{ _name = this["Name"].ValueAsFixedLengthText; }
					catch (FieldNotFoundException)
					{}
				}

				return _name;
			}
			set
			{
				_name = value;
				SetFieldValue("Name", value);
			}
		}

		[Field("Client Number", FieldType.FixedLengthText, 50)]
		public string ClientNumber
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_clientNumber))
				{
					try
					{ _clientNumber = this["Client Number"].ValueAsFixedLengthText; }
					catch (FieldNotFoundException)
					{}
				}

				return _clientNumber;
			}
			set
			{
				_clientNumber = value;
				SetFieldValue("Client Number", value);
			}
		}

		[Field("Status", FieldType.SingleChoice, "Choice", typeof(Choice))]
		public Choice Status
		{
			get
			{
				if (_status == null)
				{
					try
					{ _status = this["Status"].ValueAsSingleChoice; }
					catch (FieldNotFoundException)
					{}
				}

				return _status;
			}
			set
			{
				_status = value;
				// The field receives the choice's ArtifactID rather than the Choice object, and a
				// null choice writes null.
				if (value != null)
					SetFieldValue("Status", value.ArtifactID);
				else
					SetFieldValue("Status", null);
			}
		}

		[Field("Client Domain Status", FieldType.YesNo)]
		public Boolean? TenancyStatus
		{
			get
			{
				// With no setter, the cache is filled only from the field; while that yields null
				// or the field is absent, every get repeats the lookup.
				if (_tenancyStatus == null)
				{
					try
					{ _tenancyStatus = this["Client Domain Status"].ValueAsYesNo; }
					catch (FieldNotFoundException)
					{}
				}
				return _tenancyStatus;
			}
		}

		#endregion //Fields
	}
}
