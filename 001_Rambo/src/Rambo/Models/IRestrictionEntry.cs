using System;

namespace Rambo.Models
{
    /// <summary>
    /// Satisfied carries no arguments, so a handler must keep the entry to know which one fired.
    /// </summary>
    public interface IRestrictionEntry : IDisposable
    {
        /// <summary>
        /// Restriction has been satisfied
        /// </summary>
        event Action Satisfied;
    }
}
