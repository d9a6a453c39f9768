/*
 * Reads and writes the name=value tags of the '|'-separated command texts. The Get overloads scan
 * an already split array for the first entry that begins with the name plus '='. They convert the
 * text after that '=' to the target type and mostly return the raw text. When no entry matches,
 * they return an empty string and leave the ref arguments untouched. The Add overloads append
 * name/value pairs in the textual forms that the Get overloads parse, and Remove deletes pairs by
 * name.
 */
namespace FenveNix.IxveMex
{
    #region using
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using FenveNix.IxveMex.OverlayObjects;
    #endregion

    internal static class Property
    {
        #region Constants
        /// <summary>
        /// Separates a tag's name from its value, as in "Mode=change".
        /// </summary>
        public const string KVsetter = "=";
        /// <summary>
        /// Separates the tags of a command, as in "OVERLAYOBJECT|Mode=change|...".
        /// </summary>
        public const string KVdelimiter = ProtokollBase.VALSEP;
        #endregion

        #region Has Tag
        /// <summary>
        /// Appending '=' makes the match exact on the name: Mode matches 'Mode=data' but not
        /// 'ModeX=1'. An entry with an empty value still counts as present.
        /// </summary>
        public static bool HasTag(string[] List, string SectionName)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Get
        /// <summary>
        /// Split('=') keeps only the text between the first and second '=', so 'Caption=a=b' yields
        /// 'a'; this is why Add replaces '=' in captions. 'Caption=' returns an empty string just
        /// like a missing tag, but it does set Caption to empty.
        /// </summary>
        public static string Get(string[] List, string SectionName, ref string Caption)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        Caption = Part[1];
                        return Part[1];
                    }
                }
            }

            return "";
        }

        public static string GetString(string[] List, string SectionName)
        {
            string caption = "";
            return Get(List, SectionName, ref caption);
        }

        /// <summary>
        /// Only the exact lower-case text 'true' gives true, so 'True' or '1' give false; this
        /// matches what the bool Add writes.
        /// </summary>
        public static string Get(string[] List, string SectionName, ref bool Value)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        Value = (Part[1] == "true");
                        return Part[1];
                    }
                }
            }

            return "";
        }

        public static string Get(string[] List, string SectionName, ref double Value)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        Value = Convert.ToDouble(Part[1]);
                        return Part[1];
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Unlike the other overloads, this one returns the parsed value's ToString rather than the
        /// raw text.
        /// </summary>
        public static string Get(string[] List, string SectionName, ref MeasureValue Value)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        Value = ToMeasureValue(Part[1]);
                        return Value.ToString();
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// An empty or non-numeric value throws FormatException from Convert.ToInt32.
        /// </summary>
        public static string Get(string[] List, string SectionName, ref int Value)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        Value = Convert.ToInt32(Part[1]);
                        return Part[1];
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// A missing tag gives 0, which the caller cannot tell apart from an explicit 0.
        /// </summary>
        public static int GetInt(string[] List, string SectionName)
        {
            int value = 0;
            Get(List, SectionName, ref value);
            return value;
        }

        /// <summary>
        /// The integer is cast to the enum with no range check, so a number that names no member
        /// still comes back as that enum type.
        /// </summary>
        public static string Get(string[] List, string SectionName, ref OverlayObject.ePointStyle Value)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        Value = (OverlayObject.ePointStyle)Convert.ToInt32(Part[1]);
                        return Part[1];
                    }
                }
            }

            return "";
        }

        public static string Get(string[] List, string SectionName, ref OverlayObject.eLayer Value)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        Value = (OverlayObject.eLayer)Convert.ToInt32(Part[1]);
                        return Part[1];
                    }
                }
            }

            return "";
        }


        /// <summary>
        /// This reverses the Color Add. Color.FromArgb takes red, green and blue in that order, so
        /// the lowest byte becomes red, the next byte green and the third byte blue. For 98304, the
        /// lowest byte 0 is red, 98304/256 = 384 gives green 128, and 384/256 = 1 gives blue 1.
        /// Alpha is 255.
        /// </summary>
        public static string Get(string[] List, string SectionName, ref Color Color)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        int temp = Convert.ToInt32(Part[1]);
                        int b = temp & 255;
                        temp = temp / 256;
                        int g = temp & 255;
                        temp = temp / 256;
                        int r = temp & 255;
                        temp = temp / 256;
                        Color = Color.FromArgb(b, g, r);
                        return Part[1];
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// The value has the form 'X/Y'. If it does not split into exactly two parts, X and Y are
        /// left unchanged, but the text is still returned, so callers treat the tag as found. Text
        /// containing ',' or '.' is read as a double and rounded to nearest with halves to even, so
        /// '2.5/3.5' gives 2 and 4.
        /// </summary>
        public static string Get(string[] List, string SectionName, ref int X, ref int Y)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        string[] subPart = Part[1].Split('/');
                        if (subPart.Length == 2)
                        {
                            if (Part[1].IndexOf(',') == -1 && 
                                Part[1].IndexOf('.') == -1)
                            {
                                X = Convert.ToInt32(subPart[0]);
                                Y = Convert.ToInt32(subPart[1]);
                            }
                            else
                            {
                                X = Convert.ToInt32(Convert.ToDouble(subPart[0]));
                                Y = Convert.ToInt32(Convert.ToDouble(subPart[1]));
                            }
                        }
                        return Part[1];
                    }
                }
            }
            return "";
        }
        public static string Get(string[] List, string SectionName, ref double X, ref double Y)
        {
            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        string[] subPart = Part[1].Split('/');
                        if (subPart.Length == 2)
                        {
                            X = Convert.ToDouble(subPart[0]);
                            Y = Convert.ToDouble(subPart[1]);
                        }
                        return Part[1];
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Each half is a number with an optional unit, such as '12.5 mm/3 mm', and is converted by
        /// ToMeasureValue.
        /// </summary>
        public static string Get(string[] List, string SectionName, ref MeasureValue X, ref MeasureValue Y)
        {

            for (int ii = 0; ii < List.Length; ii++)
            {
                if (List[ii].StartsWith(SectionName + "="))
                {
                    string[] Part = List[ii].Split('=');
                    if (Part.Length > 1)
                    {
                        string[] subPart = Part[1].Split('/');
                        if (subPart.Length == 2)
                        {
                            X = ToMeasureValue(subPart[0]);
                            Y = ToMeasureValue(subPart[1]);
                        }
                        return Part[1];
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Reads three forms of one point from the tags Name_Screen, Name_Absolute and
        /// Name_CoordSystem. Each form is written back only when its own tag is present, so a
        /// missing tag leaves that form unchanged.
        /// </summary>
        public static void Get(string[] List, string SectionName, ref ScreenCoordinate Coordinate)
        {
            int x = 0;
            int y = 0;
            // x and y start at 0 here, so a Screen entry that is not a two-part pair sets the
            // screen point to 0/0.
            if (Get(List, SectionName + "_Screen", ref x, ref y).Length > 0)
            {
                Coordinate.Screen.m_X = x;
                Coordinate.Screen.m_Y = y;
            }
            // A malformed absolute entry keeps the absolute values, not the screen ones.
            x = Coordinate.Absolute.m_X;
            y = Coordinate.Absolute.m_Y;
            if (Get(List, SectionName + "_Absolute", ref x, ref y).Length > 0)
            {
                Coordinate.Absolute.m_X = x;
                Coordinate.Absolute.m_Y = y;
            }

            // A malformed coordinate-system entry stores these zero values with an empty unit.
            MeasureValue Xm = new MeasureValue(0d, "");
            MeasureValue Ym = new MeasureValue(0d, "");
            if (Get(List, SectionName + "_CoordSystem", ref Xm, ref Ym).Length > 0)
            {
                Coordinate.CoordinateSystem.m_X = Xm;
                Coordinate.CoordinateSystem.m_Y = Ym;
            }

        }

        #endregion

        #region Add
        /// <summary>
        /// '|' and '=' become '_', so the caption can neither break the tag list nor be cut short
        /// by Get's Split('='); for example, 'a=b|c' is stored as 'a_b_c'. A null caption throws at
        /// Replace.
        /// </summary>
        public static void Add(List<KeyValuePair<string, string>> List, string SectionName, string Caption)
        {
            Caption = Caption.Replace('|', '_');
            Caption = Caption.Replace('=', '_');
            List.Add(new KeyValuePair<string, string>(SectionName, Caption)); ;
        }

        public static void Add(List<KeyValuePair<string, string>> List, string SectionName, bool Value)
        {
            List.Add(new KeyValuePair<string, string>(SectionName, Value ? "true" : "false")); ;
        }

        public static void Add(List<KeyValuePair<string, string>> List, string SectionName, double Value)
        {
            List.Add(new KeyValuePair<string, string>(SectionName, Value.ToString())); ;
        }
        public static void Add(List<KeyValuePair<string, string>> List, string SectionName, Color Value)
        {
            // Packs red into the lowest byte, green into the next and blue into the third, and
            // drops alpha. R=0, G=128, B=1 gives 128*256 + 65536 = 98304.
            int temp = Value.R + Value.G * 256 + Value.B * 256 * 256;
            List.Add(new KeyValuePair<string, string>(SectionName, temp.ToString())); ;
        }
        public static void Add(List<KeyValuePair<string, string>> List, string SectionName, ScreenCoordinate Value, Coordinate.eType CoordType)
        {
            // Only the form chosen by CoordType is written, as Name_Screen or Name_Absolute with
            // the value 'X/Y'; any other CoordType adds nothing.
            if (CoordType == Coordinate.eType.Screen)
            {
                List.Add(new KeyValuePair<string, string>(SectionName + "_Screen", Value.Screen.X.ToString() + "/" + Value.Screen.Y.ToString())); ;
            }
            if (CoordType == Coordinate.eType.Absolute)
            {
                List.Add(new KeyValuePair<string, string>(SectionName + "_Absolute", Value.Absolute.X.ToString() + "/" + Value.Absolute.Y.ToString())); ;
            }
        }

        public static void Add(List<KeyValuePair<string, string>> List, string SectionName, OverlayObject.eLayer Value)
        {
            // Enums are stored as their integer value, which the matching Get casts back.
            List.Add(new KeyValuePair<string, string>(SectionName, ((int)Value).ToString())); ;
        }

        public static void Add(List<KeyValuePair<string, string>> List, string SectionName, OverlayObject.ePointStyle Value)
        {
            List.Add(new KeyValuePair<string, string>(SectionName, ((int)Value).ToString())); ;
        }
        #endregion

        #region Remove
        public static void Remove(List<KeyValuePair<string, string>> List, string RemoveSectionName)
        {
            // Walking backwards means RemoveAt never shifts an entry that has not been visited
            // yet, so every pair with that key is removed, not just the first.
            for (int ii = List.Count - 1; ii >= 0; ii--)
            {
                if (List[ii].Key == RemoveSectionName)
                {
                    List.RemoveAt(ii);
                }
            }
        }
        #endregion

        #region ToMeasureValue
        /// <summary>
        /// Turns '12.5 mm' into the value 12.5 with unit 'mm'. A space is first inserted before a
        /// trailing '°' or 'gon', so '90°' gives 90 with unit '°'. Text that does not split into
        /// exactly two parts keeps an empty unit, and a non-numeric first part throws
        /// FormatException.
        /// </summary>
        private static MeasureValue ToMeasureValue(string Value)
        {
            MeasureValue result = new MeasureValue(0d, "");
            Value = Value.Trim().Replace("  ", " ");
            if (Value.EndsWith("°") && !Value.EndsWith(" °"))
            {
                Value = Value.Insert(Value.Length - 1, " ");
            }
            if (Value.EndsWith("gon") && !Value.EndsWith(" gon"))
            {
                Value = Value.Insert(Value.Length - 3, " ");
            }
            string[] Part = Value.Split(' ');
            result.Value = Convert.ToDouble(Part[0].Trim());
            if (Part.Length == 2)
            {
                result.Unit = Part[1].Trim();
            }

            return result;
        }
        #endregion




    }
}
