using System;

namespace BookRegistry.Server
{
    /// <summary>
    /// Represents ID/Name item representation.
    /// </summary>
    public interface IIdNameItemView
    {
        /// <summary>
        /// Interface members need implementers to supply both getters.
        /// </summary>
        public Guid ID { get; }
        public string Name { get; }
    }
}
