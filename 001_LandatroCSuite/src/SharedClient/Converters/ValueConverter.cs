using System;

namespace Landatro.CSuite.SharedClient.Converters
{ 
    /// <summary>
    /// Abstract class representing the base for value converters. It enables the marking of classes as value converters
    /// and provides a default implementation for ConvertBack.
    /// </summary>
    /// <typeparam name="TOriginalValue">Type of value that should be converted.</typeparam>
    /// <typeparam name="TConvertedValue">Type to convert to.</typeparam>
    public abstract class ValueConverter<TOriginalValue, TConvertedValue>
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <returns>The converted value.</returns>
        public abstract TConvertedValue Convert(TOriginalValue value);

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <returns>The converted value.</returns>
        public virtual TOriginalValue ConvertBack(TConvertedValue value)
        {
            // Converters are one-way by default; subclasses that need reverse conversion override
            // this method.
            throw new NotSupportedException();
        }
    }
}
