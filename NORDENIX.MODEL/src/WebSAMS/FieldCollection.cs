using System;
using System.Collections.Generic;
using System.Data;

namespace NORDENIX.MODEL.WebSAMS
{
    /// <summary>
    /// Equality uses only Class and ShortName. TableName, Description and Size do not take part, so
    /// fields that differ only in those count as equal keys.
    /// </summary>
    public abstract class Field : IEquatable<Field>
    {
        public readonly string Class;
        public readonly string ShortName;
        public readonly string TableName;
        public readonly string Description;
        public abstract object GetValue(object obj);
        public Field(string cLass
            , string shortName
            , string tableName
            , string description)
        {
            this.Class = cLass;
            this.ShortName = shortName;
            this.TableName = tableName;
            this.Description = description;
        }

        public bool Equals(Field other)
        {
            // Throws NullReferenceException when other is null, because other is dereferenced.
            return this.Class == other.Class && this.ShortName == other.ShortName;
        }

        public override int GetHashCode()
        {
            // XOR of both hashes; consistent with Equals because it uses the same two members.
            // Null Class or ShortName would throw here.
            return this.Class.GetHashCode() ^ this.ShortName.GetHashCode();
        }

        public object GetData(DataRow dataRow)
        {
            // The lookup goes by TableName, which is the column name, not by ShortName.
            return this.GetValue(dataRow[this.TableName]);
        }
    }
    public class StringField : Field
    {
        public readonly int Size;

        public StringField(string cLass
            , string shortName
            , string tableName
            , string description
            , int size) : base(cLass, shortName, tableName, description)
        {
            this.Size = size;
        }

        /// <summary>
        /// Null and DBNull map to null; other non-string values go through ToString, so a number
        /// column reads as its text.
        /// </summary>
        public override object GetValue(object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return null;
            if (obj is string)
                return obj;
            return obj.ToString();
        }
    }
    public class DecimalField : Field
    {
        public readonly int DecimalPlace;

        public DecimalField(string cLass
            , string shortName
            , string tableName
            , string description
            , int decimalPlace) : base(cLass, shortName, tableName, description)
        {
            DecimalPlace = decimalPlace;
        }

        /// <summary>
        /// Null, DBNull and values that are not IConvertible all become 0, so a stored zero cannot
        /// be told apart from a missing one.
        /// </summary>
        public override object GetValue(object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return 0.0M;
            if (obj is decimal)
                return obj;
            if (obj is IConvertible)
                return Convert.ToDecimal(obj);
            return 0.0M;
        }
    }
    public class IntegerField : Field
    {
        public readonly bool Signed;
        public readonly int Size;			// The unit is size is byte

        public IntegerField(string cLass
            , string shortName
            , string tableName
            , string description
            , int size) : base(cLass, shortName, tableName, description)
        {
            this.Signed = true;
            // Math.Abs means -4 and 4 both store 4. Signed is always true, whatever the sign
            // passed in.
            this.Size = Math.Abs(size);
        }

        /// <summary>
        /// Convert.ToInt32 throws on text it cannot parse or on values outside the int range, for
        /// example 3000000000.
        /// </summary>
        public override object GetValue(object obj)
        {
            if (obj == null || obj == DBNull.Value)
                return 0;
            if (obj is int)
                return obj;
            if (obj is IConvertible)
                return Convert.ToInt32(obj);
            return 0;
        }
    }
    /// <summary>
    /// This class is the base class for carrying all Field
    /// </summary>
    public abstract class FieldCollection
    {
        private Dictionary<string, Field> fields;
        /// <summary>
        /// Retrieves a Field by its short name.
        /// </summary>
        /// <param name="key">
        /// This Field key
        /// </param>	
        /// <returns>
        /// Field whose shortname equals to the key
        /// </returns>	
        public Field this[string key]
        {
            get
            {
                // The map is built on first use and cached. Enumerable must return fixed fields
                // before then, because later changes are not seen.
                if (this.fields == null)        // Delay load concept
                    this.fields = GetFields(this.Enumerable);
                Field field;
                if (this.fields.TryGetValue(key, out field))
                    return field;
                return null;
            }
        }

        /// <summary>
        /// Retrieved a Dictionary with Field as value and the key is the ShortName property of the Field
        /// </summary>	
        /// <param name="fields">
        /// All Fields specied in this Collection
        /// </param>	
        /// <returns>
        /// Dictionary with Field as value and the key is the ShortName property of the Field
        /// </returns>	
        private static Dictionary<string, Field> GetFields(IEnumerable<Field> fields)
        {
            Dictionary<string, Field> values = new Dictionary<string, Field>();
            foreach (Field field in fields)
                values.Add(field.ShortName, field);
            return values;
        }

        public IEnumerable<string> ShortNames
        {
            get
            {
                foreach (Field field in this.Enumerable)
                    yield return field.ShortName;
            }
        }
        public abstract IEnumerable<Field> Enumerable
        {
            get;
        }

        /// <summary>
        /// Number of Fields in this Collection
        /// </summary>	
        public int Count
        {
            get
            {
                // Counts distinct short names after the lazy build. This matches the enumeration
                // only while the names are unique.
                if (this.fields == null)        // Delay load concept
                    this.fields = GetFields(this.Enumerable);
                return this.fields.Count;
            }
        }
    }
    /// <summary>
    /// This class is the base class for all entities carrying Field values
    /// </summary>
    public abstract class Entity
    {
        /// <summary>
        /// Represents all fields associated with this entity.
        /// </summary>
        public abstract FieldCollection Fields
        {
            get;
        }
        /// <summary>
        /// Retrieves the value of a Field of this entity.
        /// </summary>
        /// <param name="field">
        /// This Field type
        /// </param>	
        /// <returns>
        /// value of the getting Field
        /// </returns>	
        public abstract object this[Field field] { get; }
    }
}
