using System;

namespace Vallevan.AbstractRepresentation.BC
{
    /// <summary>
    /// The kind of order in the index.
    /// </summary>
    public enum OrderKind
    {
        Ascending,
        Descending,
        None
    }

    /// <summary>
    /// Specifies where the Attribute is situated in the Business Component
    /// </summary>
    public enum AttributeKind
    {
        /// <summary>
        /// Only the numbered members carry explicit values; their order sets the values of the
        /// others.
        /// </summary>
        I,
        S,
        FK,
        None,
        Informational = I,
        ForeignKey = FK
    }
    public enum BusinessComponentItemType
    {
        Attribute,
        Level
    }
    public interface IBusinessComponentItem
    {
        String Name { get; }
        BusinessComponentItemType Type { get; }
    }
    public enum GxDataType
    {
        /// <summary>
        /// The explicit values are fixed codes, so they must not be renumbered.
        /// </summary>
        GxBlob = 26,
        GxBoolean = 29,
        GxString = 5,
        GxDate = 6,
        GxDateTime = 12,
        GxGUID = 45,
        GxNumeric = 4,
        GxText = 25,
        GxVarChar = 24
    }
    public enum IndexType
    {
        /// <summary>
        /// Numbering starts at 1, so a default of 0 is not a named member.
        /// </summary>
        PrimaryKey = 1,
        CandidateKey = 2,
        Duplicate = 3,
        PK = PrimaryKey
    }

}
