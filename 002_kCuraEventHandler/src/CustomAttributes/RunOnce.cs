/*
 * Attribute holding a single boolean, fixed at declaration and read through Value.
 */
using System;

namespace kCura.EventHandler.CustomAttributes
{
    [Serializable()]
    public sealed class RunOnce : Attribute
	{
		bool _runOnce;

		public bool Value {
			get { return this._runOnce; }
		}

		public RunOnce(bool runOnce)
		{
			this._runOnce = runOnce;
		}
	}
}
