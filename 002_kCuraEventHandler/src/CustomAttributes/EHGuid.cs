/*
 * Attribute that carries a Guid given at declaration and exposes it through Value; the attribute
 * itself never generates or checks the Guid.
 */
using System;

namespace kCura.EventHandler.CustomAttributes
{
    [Serializable()]
    public sealed class EHGuid : Attribute
	{
		private Guid _guid;

		/// <summary>
		/// This attribute sets the guid that establishes the context of the application or relativity instance.
		/// </summary>
		public Guid Value {
			get { return this._guid; }
		}

		public EHGuid(Guid eHGuid)
		{
			this._guid = eHGuid;
		}
	}
}
