/*
 * Gathers fixed GUID identifiers in one static class, so callers can refer to the same object type
 * and fields without repeating literal values.
 */
using System;

namespace Relativity.Samples.Core
{
	/// <summary>
	/// This is a list of constant types used by the Samples application
	/// </summary>
	public static class ApplicationConstants
	{
		/// <summary>
		/// C# does not allow a Guid to be a const, so each identifier is a static readonly field
		/// that is parsed once when the class is first used.
		/// </summary>
		public static readonly Guid OLD_CODING_FIELD_GUID = new Guid("E2C14F19-3376-4229-B6D4-566DCE3A7828");

		public static readonly Guid SAMPLE_RDO_GUID = new Guid("10B20D36-AB4A-4037-9AF1-0015FB0F6619");

		public static readonly Guid NAME_FIELD_GUID = new Guid("0761E9D6-F775-48BB-91CC-1DB39B2CE9F0");
		public static readonly Guid RELATED_DOCUMENT_FIELD_GUID = new Guid("513B40E6-1FC5-4E59-9191-1C52D66C89AD");
		public static readonly Guid CONTAINS_EXTRACTEDTEXT_FIELD_GUID = new Guid("181724B3-AB4E-4E9F-82B7-6852D7DBFCBE");
		public static readonly Guid HAS_IMAGES_FIELD_GUID = new Guid("DB80E2CB-CE37-4813-8AAA-45AE54C8AB7B");
	}
}
