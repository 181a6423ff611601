/*
 * Attribute that attaches a fixed description string to whatever it marks; the string is read back
 * through Value.
 */
using System;
using System.ComponentModel;


namespace kCura.EventHandler.CustomAttributes
{
    [Serializable()]
    public sealed class Description : Attribute
	{
		string _description;

		public string Value {
			get { return this._description; }
		}

		public Description(string description)
		{
			this._description = description;
		}
	}
}
