using System;

namespace GalroTo.SystemFramework
{
    /// <summary>
    /// This class replicates the constructs of .Net ListItem Class.
    /// </summary>
    public class ListItem
    {
        #region Member varibles to store Text and Value
        /// <summary>
        /// Text and Value stay null unless a constructor sets them. The five codes start as empty
        /// strings, so a constructor that leaves them out gives "" rather than null.
        /// </summary>
        private string _Text;
        private string _Value;
        private string _ValueCode = string.Empty;  // exact meaning can be defined by implementation
        private string _ValueCode2 = string.Empty; // exact meaning can be defined by implementation
        private string _ValueCode3 = string.Empty; // exact meaning can be defined by implementation
        private string _ValueCode4 = string.Empty; // exact meaning can be defined by implementation
        private string _ValueCode5 = string.Empty; // exact meaning can be defined by implementation
        #endregion

        #region Contructors
        /// <summary>
        /// Construcotr accepting Text and Value
        /// </summary>
        public ListItem(string Text, string Value)
        {
            _Text = Text;
            _Value = Value;
        }
        /// <summary>
        /// Constructor accepting Text, Value and ValueCode
        /// </summary>
        public ListItem(string Text, string Value, string ValueCode)
        {
            _Text = Text;
            _Value = Value;
            _ValueCode = ValueCode;
        }
        /// <summary>
        /// Constructor accepting Text, Value and five Value Codes.
        /// </summary>
        public ListItem(string Text, string Value, string ValueCode, string ValueCode2, string ValueCode3, string ValueCode4, string ValueCode5)
        {
            _Text = Text;
            _Value = Value;
            _ValueCode = ValueCode;
            _ValueCode2 = ValueCode2;
            _ValueCode3 = ValueCode3;
            _ValueCode4 = ValueCode4;
            _ValueCode5 = ValueCode5;
        }

        /// <summary>
        /// Constructor overloaded for Int, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, int Value)
        {
            _Text = Text;
            // Numbers become text through the current culture's ToString, for example 42 gives
            // "42". The *_AsInt and *_AsInt64 readers parse it back.
            _Value = Value.ToString();
        }
        /// <summary>
        /// Constructor overloaded for Int, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, int Value, string ValueCode)
        {
            _Text = Text;
            _Value = Value.ToString();
            _ValueCode = ValueCode;
        }
        /// <summary>
        ///  Constructor overloaded for Int, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, int Value, string ValueCode, string ValueCode2, string ValueCode3, string ValueCode4, string ValueCode5)
        {
            _Text = Text;
            _Value = Value.ToString();
            _ValueCode = ValueCode;
            _ValueCode2 = ValueCode2;
            _ValueCode3 = ValueCode3;
            _ValueCode4 = ValueCode4;
            _ValueCode5 = ValueCode5;
        }

        public ListItem(int Text, int Value)
        {
            _Text = Text.ToString();
            _Value = Value.ToString();
        }
        public ListItem(int Text, int Value, string ValueCode)
        {
            _Text = Text.ToString();
            _Value = Value.ToString();
            _ValueCode = ValueCode;
        }
        public ListItem(int Text, int Value, string ValueCode, string ValueCode2, string ValueCode3, string ValueCode4, string ValueCode5)
        {
            _Text = Text.ToString();
            _Value = Value.ToString();
            _ValueCode = ValueCode;
            _ValueCode2 = ValueCode2;
            _ValueCode3 = ValueCode3;
            _ValueCode4 = ValueCode4;
            _ValueCode5 = ValueCode5;
        }

        /// <summary>
        /// Constructor overloaded for Int64, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, Int64 Value)
        {
            _Text = Text;
            _Value = Value.ToString();
        }
        /// <summary>
        /// Constructor overloaded for decimal, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, decimal Value)
        {
            _Text = Text;
            // Decimal text depends on the current culture, so 1.5 may be stored as "1,5".
            // Value_AsDecimal parses with the same culture, so reading back works only while the
            // culture is unchanged.
            _Value = Value.ToString();
        }
        /// <summary>
        /// Constructor overloaded for Int64, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, Int64 Value, string ValueCode)
        {
            _Text = Text;
            _Value = Value.ToString();
            _ValueCode = ValueCode;
        }
        /// <summary>
        ///  Constructor overloaded for Int64, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, Int64 Value, string ValueCode, string ValueCode2, string ValueCode3, string ValueCode4, string ValueCode5)
        {
            _Text = Text;
            _Value = Value.ToString();
            _ValueCode = ValueCode;
            _ValueCode2 = ValueCode2;
            _ValueCode3 = ValueCode3;
            _ValueCode4 = ValueCode4;
            _ValueCode5 = ValueCode5;
        }

        public ListItem(Int64 Text, Int64 Value)
        {
            _Text = Text.ToString();
            _Value = Value.ToString();
        }
        public ListItem(Int64 Text, Int64 Value, string ValueCode)
        {
            _Text = Text.ToString();
            _Value = Value.ToString();
            _ValueCode = ValueCode;
        }
        public ListItem(Int64 Text, Int64 Value, string ValueCode, string ValueCode2, string ValueCode3, string ValueCode4, string ValueCode5)
        {
            _Text = Text.ToString();
            _Value = Value.ToString();
            _ValueCode = ValueCode;
            _ValueCode2 = ValueCode2;
            _ValueCode3 = ValueCode3;
            _ValueCode4 = ValueCode4;
            _ValueCode5 = ValueCode5;
        }

        /// <summary>
        /// Constructor overloaded for double, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, double Value)
        {
            _Text = Text.ToString();
            // Double text is culture dependent like the decimal case. Large or small values may
            // come out in exponent form, such as "1E+20".
            _Value = Value.ToString();
        }
        /// <summary>
        /// Constructor overloaded for double, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, double Value, string ValueCode)
        {
            _Text = Text.ToString();
            _Value = Value.ToString();
            _ValueCode = ValueCode;
        }
        /// <summary>
        ///  Constructor overloaded for double, so as to accomodate  
        /// any type of value in Value field.
        /// </summary>
        public ListItem(string Text, double Value, string ValueCode, string ValueCode2, string ValueCode3, string ValueCode4, string ValueCode5)
        {
            _Text = Text.ToString();
            _Value = Value.ToString();
            _ValueCode = ValueCode;
            _ValueCode2 = ValueCode2;
            _ValueCode3 = ValueCode3;
            _ValueCode4 = ValueCode4;
            _ValueCode5 = ValueCode5;
        }
        #endregion

        #region Public properties to access Text, Value and Value Codes
        /// <summary>
        /// Read/Write the Text property 
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        /// <summary>
        /// Read/Write the Value property
        /// </summary>
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        /// <summary>
        /// Read/Write the ValueCode property
        /// </summary>
        public string ValueCode
        {
            get { return _ValueCode; }
            set { _ValueCode = value; }
        }
        public string ValueCode2
        {
            get { return _ValueCode2; }
            set { _ValueCode2 = value; }
        }
        public string ValueCode3
        {
            get { return _ValueCode3; }
            set { _ValueCode3 = value; }
        }
        public string ValueCode4
        {
            get { return _ValueCode4; }
            set { _ValueCode4 = value; }
        }
        public string ValueCode5
        {
            get { return _ValueCode5; }
            set { _ValueCode5 = value; }
        }

        /// <summary>
        /// Read/Write Value as Int.
        /// This will be usefull in cases where the value 
        /// is integer type.   e.g. Foriegn keys.
        /// </summary>
        public int ValueCode_AsInt
        {
            get
            {
                // The reader returns the parsed code, or -1 when the code is null, empty, not
                // numeric or outside the int range. For example "12" gives 12, "abc" gives -1 and
                // "3000000000" gives -1. A stored "-1" cannot be told apart from a failed parse.
                int i = -1;
                if (int.TryParse(this._ValueCode, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode = value.ToString();
            }
        }
        public int ValueCode2_AsInt
        {
            get
            {
                int i = -1;
                if (int.TryParse(this._ValueCode2, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode2 = value.ToString();
            }
        }
        public int ValueCode3_AsInt
        {
            get
            {
                int i = -1;
                if (int.TryParse(this._ValueCode3, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode3 = value.ToString();
            }
        }
        public int ValueCode4_AsInt
        {
            get
            {
                int i = -1;
                if (int.TryParse(this._ValueCode4, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode4 = value.ToString();
            }
        }
        public int ValueCode5_AsInt
        {
            get
            {
                int i = -1;
                if (int.TryParse(this._ValueCode5, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode5 = value.ToString();
            }
        }

        /// <summary>
        /// Read/Write Value as Int.
        /// This will be usefull in cases where the value 
        /// is integer type.   e.g. Foriegn keys.
        /// </summary>
        public int Value_AsInt
        {
            get
            {
                int i = -1;
                // The -1 fallback applies as for the codes: a null Value, "" or "x1" all read as
                // -1. Callers that use -1 as "nothing selected" rely on this.
                if (int.TryParse(this._Value, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._Value = value.ToString();
            }
        }
        /// <summary>
        /// Read/Write Value as Int.
        /// This will be usefull in cases where the value 
        /// is integer type.   e.g. Foriegn keys.
        /// </summary>
        public Int64 Value_AsInt64
        {
            get
            {
                Int64 i = -1;
                // The Int64 range accepts values that the int reader rejects, for example
                // "3000000000" gives 3000000000 here but -1 from Value_AsInt.
                if (Int64.TryParse(this._Value, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._Value = value.ToString();
            }
        }

        public Int64 ValueCode_AsInt64
        {
            get
            {
                Int64 i = -1;
                // The -1 fallback applies for null, empty, non-numeric or out-of-range text.
                if (Int64.TryParse(this._ValueCode, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode = value.ToString();
            }
        }
        public Int64 ValueCode2_AsInt64
        {
            get
            {
                Int64 i = -1;
                if (Int64.TryParse(this._ValueCode2, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode2 = value.ToString();
            }
        }
        public Int64 ValueCode3_AsInt64
        {
            get
            {
                Int64 i = -1;
                if (Int64.TryParse(this._ValueCode3, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode3 = value.ToString();
            }
        }
        public Int64 ValueCode4_AsInt64
        {
            get
            {
                Int64 i = -1;
                if (Int64.TryParse(this._ValueCode4, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode4 = value.ToString();
            }
        }
        public Int64 ValueCode5_AsInt64
        {
            get
            {
                Int64 i = -1;
                if (Int64.TryParse(this._ValueCode5, out i))
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode5 = value.ToString();
            }
        }

        /// <summary>
        /// Read/Write Value as decimal.
        /// This will be usefull in cases where the value 
        /// is decimal type.   e.g. IDs.
        /// </summary>
        public decimal Value_AsDecimal
        {
            get
            {
                decimal d = -1;
                // Decimal parsing follows the current culture, so "1.5" may fail under a
                // comma-decimal culture and read as -1. A genuine -1 and a failed parse look the
                // same.
                if (decimal.TryParse(this._Value, out d))
                {
                    return d;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._Value = value.ToString();
            }
        }

        public decimal ValueCode_AsDecimal
        {
            get
            {
                decimal d = -1;
                if (decimal.TryParse(this._ValueCode, out d))
                {
                    return d;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode = value.ToString();
            }
        }
        public decimal ValueCode2_AsDecimal
        {
            get
            {
                decimal d = -1;
                if (decimal.TryParse(this._ValueCode2, out d))
                {
                    return d;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode2 = value.ToString();
            }
        }
        public decimal ValueCode3_AsDecimal
        {
            get
            {
                decimal d = -1;
                if (decimal.TryParse(this._ValueCode3, out d))
                {
                    return d;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode3 = value.ToString();
            }
        }
        public decimal ValueCode4_AsDecimal
        {
            get
            {
                decimal d = -1;
                if (decimal.TryParse(this._ValueCode4, out d))
                {
                    return d;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode4 = value.ToString();
            }
        }
        public decimal ValueCode5_AsDecimal
        {
            get
            {
                decimal d = -1;
                if (decimal.TryParse(this._ValueCode5, out d))
                {
                    return d;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this._ValueCode5 = value.ToString();
            }
        }

        /// <summary>
        /// returns Text value
        /// </summary>
        public string Value_AsString
        {
            get
            {
                return Text;

            }
        }
        #endregion

        /// <summary>
        /// This will be used while binding the listitem
        /// to dropdownlist.
        /// </summary>
        public override string ToString()
        {
            // A null Text is shown as an empty string, so a bound list never receives null for
            // display.
            if (Text == null) return string.Empty;
            return Text;
        }
    }

    /// <summary>
    /// This holds the value as an int directly, with no text conversion, so there is no parse
    /// fallback to -1.
    /// </summary>
    public class ListItem_Int32
    {
        #region Member varibles to store Text and Value
        private string _Text;
        private int _Value;
        #endregion

        #region constructors
        public ListItem_Int32(string Text, int Value)
        {
            this._Text = Text;
            this._Value = Value;
        }
        #endregion

        public string Text
        {
            get { return this._Text; }
            set { this._Text = value; }
        }
        public int Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }
    }

    /// <summary>
    /// This pairs display text with a DateTime value stored as given.
    /// </summary>
    public class ListItem_DateTime
    {
        #region Member varibles to store Text and Value
        private string _Text;
        private DateTime _Value;
        #endregion

        #region constructors
        public ListItem_DateTime(string Text, DateTime Value)
        {
            this._Text = Text;
            this._Value = Value;
        }
        #endregion

        public string Text
        {
            get { return this._Text; }
            set { this._Text = value; }
        }
        public DateTime Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }

        /// <summary>
        /// This will be used while binding the listitem
        /// to dropdownlist.
        /// </summary>
        public override string ToString()
        {
            // A null Text displays as an empty string.
            if (Text == null) return string.Empty;
            return Text;
        }
    }

    /// <summary>
    /// The value is kept as an object, so callers must cast it back to the type they stored.
    /// </summary>
    public class ListItemObject
    {
        #region Member varibles to store Text and Value
        private string _Text;
        private object _Value;
        #endregion

        #region Constructor
        public ListItemObject(string Text, object Value)
        {
            this._Text = Text;
            this._Value = Value;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Read/Write the Text property 
        /// </summary>
        public string Text
        {
            get { return this._Text; }
            set { this._Text = value; }
        }
        /// <summary>
        /// Read/Write the Value property
        /// </summary>
        public object Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }
        #endregion

        /// <summary>
        /// This will be used while binding the listitem
        /// to dropdownlist.
        /// </summary>
        public override string ToString()
        {
            // A null Text displays as an empty string.
            if (Text == null) return string.Empty;
            return Text;
        }
    }

}
