using System;
using CommonHelpers;
using Newtonsoft.Json;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Base of the items made from the rows of a stored procedure's result set (the procedure classes
    /// set their properties from the columns of the same names). Items are copied through ICloneable.
    /// </summary>
    public abstract class ResultSetItemBase : HPropertyNNBase, ICloneable
    {
        /// <summary>
        /// Value of a "ValueNumber" column where the result set has one; kept off the wire (the client's
        /// items have no such member).
        /// </summary>
        [JsonIgnore]
        public int ValueNumber { get; set; }

        object ICloneable.Clone() => MemberwiseClone();
    }
}
