namespace NORVOLOR.Mustang.Acquisition.CommonData.Saturn.Capabilities
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    using Microsoft.Practices.EnterpriseLibrary.Validation;

    /// <summary>
    /// A numeric value limited to a range, both ends included.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/acquisition")]
    public class RangeCapability : ICapability, ICapabilityValidator
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="RangeCapability" /> class.
        /// </summary>
        /// <param name="minimum">The lowest value.</param>
        /// <param name="maximum">The highest value.</param>
        public RangeCapability(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// Gets the lowest value.
        /// </summary>
        [DataMember]
        public double Minimum { get; private set; }

        /// <summary>
        /// Gets the highest value.
        /// </summary>
        [DataMember]
        public double Maximum { get; private set; }

        /// <inheritdoc />
        public Validator GetValidator()
        {
            return new RangeValidator(this);
        }

        private sealed class RangeValidator : Validator
        {
            private readonly RangeCapability range;

            public RangeValidator(RangeCapability range)
            {
                this.range = range;
            }

            public override ValidationResults Validate(object target)
            {
                var results = new ValidationResults();
                var value = Convert.ToDouble(target, CultureInfo.InvariantCulture);

                if (value < range.Minimum)
                {
                    results.Add(new ValidationResult(FormattableString.Invariant($"{value} is below the minimum {range.Minimum}")));
                }

                if (value > range.Maximum)
                {
                    results.Add(new ValidationResult(FormattableString.Invariant($"{value} is above the maximum {range.Maximum}")));
                }

                return results;
            }
        }
    }
}
