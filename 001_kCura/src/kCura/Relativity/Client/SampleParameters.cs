using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents the parameters for a Sampling operation.
	/// </summary>
	public class SampleParameters
	{
	    /// <summary>
	    /// Sampling can be given by margin and confidence, by a fixed size, or by a percentage.
	    /// This type only holds the values.
	    /// </summary>
	    public Guid ExistingToken { get; set; }
	    public decimal MarginOfError { get; set; }
	    public decimal ConfidenceLevel { get; set; }
	    public int FixedSampleSize { get; set; }
	    public decimal SamplingPercentage { get; set; }
	}
}
