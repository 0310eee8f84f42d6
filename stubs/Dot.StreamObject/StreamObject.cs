// Stand-in of the maker's persistence library Dot.StreamObject (not to be had here): entities, errors and
// tracing, with only the members that the screen calls.
using System;

namespace Dot.StreamObject
{
    /// <summary>Maps an entity property to a column of a table.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string TableName = "";
        public string ColumnName = "";
        public string Name = "";
    }

    /// <summary>A record of a table; Verified once read from or saved to the database.</summary>
    public class EntityObject
    {
        public bool Verified;
    }

    /// <summary>An error of the business rules: the field, the rule broken and the value.</summary>
    public class LogisticException : Exception
    {
        public string Name;
        public string Logistic;
        public string Refx;

        public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + ": " + cLogistic + " " + cRefx)
        {
            Name = cName;
            Logistic = cLogistic;
            Refx = cRefx;
        }
    }

    public static class Util
    {
        public static bool IsNullOrEmpty(string cValue)
        {
            return string.IsNullOrEmpty(cValue);
        }
    }

    /// <summary>Writes traces to standard error; Debug only while IXLELIN_DEBUG_LOG is true.</summary>
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string cFile, object oText)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine("DEBUG " + cFile + ": " + oText);
        }

        public static void Error(string cFile, object oText)
        {
            Console.Error.WriteLine("ERROR " + cFile + ": " + oText);
        }
    }
}
