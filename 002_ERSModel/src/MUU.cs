/*
 * A MUU record with its own name, its mubName, and a decimal weightPerMub. It also has a computed
 * relationUnit that lists both names with their unit types.
 */
using ERS_Model.Common;
using System;
using System.Security.Cryptography.X509Certificates;

namespace ERS_Model
{
    public class MUU : GlobalFields
    {
        public int muuId { get; set; }
        public string muuName { get; set; }
        public string mubName { get; set; }
        public Decimal weightPerMub { get; set; }

        /// <summary>
        /// This is rebuilt on every read, so it always reflects the current names. For example,
        /// mubName "Box" and muuName "Piece" give [{Box, mub}, {Piece, muu}]. Because it is typed
        /// as object, callers reach the fields only through dynamic, reflection or serialization.
        /// </summary>
        public object relationUnit => new[]
        {
            new {unitName=mubName, unitType="mub"},
            new {unitName=muuName, unitType="muu"}
        };
    }
}
