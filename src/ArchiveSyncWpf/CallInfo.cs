/*
 * Turns lines of call-log text into CallInfo objects and can print them back out. CallRecord reads
 * a string or a file line by line and passes each line to CallInfo.TryParse. Lines that parse are
 * added to its list, and lines that fail are dropped without notice. ToString rebuilds the same
 * line layout that TryParse accepts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace call_record {
    class CallRecord {
        List<CallInfo> callList;

        public List<CallInfo> CallList { get { return callList; } }

        public CallRecord() {
            callList = new List<CallInfo>();
        }

        public CallRecord(string s) {
            callList = new List<CallInfo>();
            ReadString(s);
        }

        /// <summary>
        /// Appends to the existing list without clearing it, so calling this again adds to what was
        /// read earlier.
        /// </summary>
        public void ReadString(string s) {
            using (StringReader reader = new StringReader(s)) {
                string line;
                while ((line = reader.ReadLine()) != null) {
                    CallInfo ci;
                    if (CallInfo.TryParse(line, out ci))
                        callList.Add(ci);
                }
            }
        }

        /// <summary>
        /// The argument is a file path, and the same append-only rule applies.
        /// </summary>
        public void ReadFile(string s) {
            using (FileStream fs = File.OpenRead(s)) {
                using (TextReader reader = new StreamReader(fs)) {
                    string line;
                    while ((line = reader.ReadLine()) != null) {
                        CallInfo ci;
                        if (CallInfo.TryParse(line, out ci))
                            callList.Add(ci);
                    }

                }
            }
        }

        public void Display() {
            foreach(CallInfo ci in callList)
                Console.WriteLine(ci);
        }
    }

    class CallInfo {
        private static readonly string dateFormat = "dd.MM.yy HH:mm:ss";

        /// <summary>
        /// Returns false for any line that lacks five fields, has a bad timestamp, lacks the SALA
        /// marker or has a malformed address.
        /// </summary>
        public static bool TryParse(string s, out CallInfo result) {
            string[] split;
            char[] separators = new[] { ' ', ';' };
            int closingBracketPosition;
            int colonPosition;
            CultureInfo culture = CultureInfo.InvariantCulture;

            // Splitting into at most five pieces keeps spaces inside the call type. For example,
            // "01.02.23 10:15:30 SALA <3>12:2; Nurse call" gives "01.02.23", "10:15:30", "SALA",
            // "<3>12:2" and "Nurse call".
            split = s.Split(separators, 5, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length == 5) {
                result = new CallInfo();
                // Date and time were split apart by the space separator, so they are joined again
                // to match dateFormat exactly.
                if (!DateTime.TryParseExact(split[0] + ' ' + split[1], dateFormat, culture, DateTimeStyles.None, out result.timeStamp))
                    return false;
                if (!split[2].Equals("SALA"))
                    return false;
                string address = split[3];
                // RemoveEmptyEntries leaves no empty pieces, so address has a first character.
                if( address[0] == '<') {
                    closingBracketPosition = address.IndexOf('>');
                    // Without a closing '>', the ward stays empty and the '<' remains in the text
                    // that becomes the room number.
                    if (closingBracketPosition > 0) {
                        result.wardNr = address.Substring(1, closingBracketPosition - 1);
                        address = address.Remove(0, closingBracketPosition + 1);

                    }
                    else
                        result.wardNr = "";
                }
                else {
                    result.wardNr = "";
                }
                colonPosition = address.IndexOf(':');
                // Rejects a missing colon and an empty room number.
                if (colonPosition < 1)
                    return false;
                result.roomNr = address.Remove(colonPosition);
                // remove room nr
                address = address.Remove(0, colonPosition + 1);
                // Everything after the colon must be an integer, so in the example the subaddress
                // is 2.
                if (!int.TryParse(address, out result.subaddress))
                    return false;
                result.callType = split[4];
                return true;
            }
            result = null;
            return false;
        }

        private DateTime timeStamp;
        private string wardNr;
        private string roomNr;
        private int subaddress;
        private string callType;

        public DateTime TimeStamp { get { return timeStamp; } }
        public string WardNr { get { return wardNr; } }
        public string RoomNr { get { return roomNr; } }
        public int Subaddress { get { return subaddress; } }
        public string CallType { get { return callType; } }

        /// <summary>
        /// The brackets are written only for a non-empty ward, so "&lt;&gt;12:2" is printed as
        /// "12:2".
        /// </summary>
        public override string ToString() {
            string result;
            if (String.IsNullOrEmpty(WardNr))
                result = String.Format("{0} SALA {1}:{2}; {3}", TimeStamp.ToString(dateFormat), RoomNr,
                    Subaddress, CallType);
            else
                result = String.Format("{0} SALA <{1}>{2}:{3}; {4}", TimeStamp.ToString(dateFormat), WardNr,
                    RoomNr, Subaddress, CallType);
            return result;
        }
    }
}
