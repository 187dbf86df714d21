/*
 * Wraps numbered EHLLAPI functions as instance methods. Each one sets up a function number, a data
 * argument, a length slot and a return-code or position slot, passes all four by reference to
 * NativeMethods.hllapi, and reads the result back from one of those slots. The session ID given to
 * the constructor is shared state: some calls pass it directly, and others put it at the front of
 * their command string. Overloads that take a row and column convert them to a linear PS position
 * on an 80-column layout, while overloads without coordinates first call QueryCursorLocation and
 * use its value. Results come back as return codes, positions, lengths, -1 for failed searches, or
 * null for failed field copies.
 */
using System;
using System.Globalization;
using System.Text;

namespace ProdEhllapi
{
    public class EhllapiFunctions
    {
        /// <summary>
        /// Passed by reference in the connect, window-service and host-notification calls, so any
        /// value the callee writes there replaces the ID used by every later call on this instance.
        /// </summary>
        private char _sessionId;

        // Constructor. Don't forget - a populated session ID argument is essential for every EHLLAPI 16-bit API function
        
        public EhllapiFunctions(char sessionId)
        {
            _sessionId = sessionId;
        }

        // EHLLAPI - 16 bit 3270 Direct Connect to PS.

        public int ConnectPS()
        {
            // Function 1 takes the session ID as its data argument, nameFormat fills the length
            // slot, and rCode receives the result.
            int functionId = 1;
            int nameFormat = 1;
            int rCode = 0;
            NativeMethods.hllapi(ref functionId, ref _sessionId, ref nameFormat, ref rCode);
            return rCode;
        }

        // Utility functions for converting between row-col and PS coordinates.

        public int[] ConvertToRowCol(int psCoord)
        {
            // Assumes 80 columns per row. For example, psCoord 81 gives row (80/80)+1 = 2 and col
            // 81-80 = 1, while 80 gives row 1, col 80. psCoord 0 gives row 1, col 0, because
            // integer division truncates toward zero. With checked arithmetic an overflow throws
            // OverflowException instead of wrapping.
            int row = checked((psCoord - 1) / 80 + 1);
            int col = checked(psCoord - (row - 1) * 80);
            return new int[] {row, col};
        }

        // Convert a row and column to a position on the PS

        public int ConvertToPSPosition(int row, int col)
        {
            // Inverse of ConvertToRowCol on the same 80-column grid: row 2, col 1 gives 81, and
            // row 25, col 80 gives 2000. No range check is made, so out-of-grid values reach the
            // callee unchanged.
            return checked((row - 1) * 80 + col);
        }

        // * Functions for basic Host transfer primitives
        
        public int DisconnectPS()
        {
            int functionId = 2; 
            // Input String (description of null)
            string inputString = String.Empty;
            int length = 0;
            int rCode = 0; // the callee sets the return code, not the caller.

            // Apart from the function number, the call shape differs from ConnectPS: no session ID
            // is passed, only an empty string and a zero length.
            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref rCode);
            return rCode;
        }

        public int LockPsapi(bool lockSpace)
        {
            int functionId = 60;
            string inputString = lockSpace ? "L" : "U";
            // For session 'A', locking builds "ALR" and unlocking builds "AUR", three characters
            // to match the length of 3.
            inputString = _sessionId + inputString + "R";
            int length = 3;
            int rCode = 0;

            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref rCode);
            return rCode;
        }

        public int Pause(double length)
        {
            int functionId = 18;
            string inputString = string.Empty;
            // The checked cast truncates toward zero, so 2.9 becomes 2. It throws
            // OverflowException for NaN or out-of-range values before any native call is made, and
            // the result travels in the length slot.
            int castLength = checked((int)length);
            int rCode = 0;
            NativeMethods.hllapi(ref functionId, ref inputString, ref castLength, ref rCode);
            return rCode;
        }

        public StringBuilder QuerySessionStatus()
        {
            int functionId = 22;
            StringBuilder commandString = new StringBuilder(20); // this command returns a string
            int length = 20;
            int rCode = 0;

            // The buffer starts as the single character '*' and goes to the callee as writable
            // storage with length 20. The method returns the builder itself, so callers get
            // whatever it holds after the call, and rCode stays local.
            commandString.Append('*');

            NativeMethods.hllapi(ref functionId, commandString, ref length, ref rCode);
            return commandString;
        }

        // A variety of functions to deal with locks on the PS

        public int Release()
        {
            int functionId = 12;
            string inputString = string.Empty;
            int length = 0;
            int rCode = 0;
            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref rCode);
            return rCode;
        }

        public int Reserve()
        {
            // Same empty-input call shape as Release, differing only in function number 11 versus
            // 12.
            int functionId = 11;
            string inputString = string.Empty;
            int length = 0;
            int rCode = 0;
            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref rCode);
            return rCode;
        }

        public int ResetSystem()
        {
            // Function 21 uses the same empty-input shape as Reserve and Release.
            int functionId = 21;
            string inputString = string.Empty;
            int length = 0;
            int rCode = 0;

            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref rCode);
            return rCode;
        }

        // Functions that relate to host input


        public int Wait()
        {
            // Function 4 with no input; only the return code is read back.
            int functionId = 4;
            string inputString = string.Empty;
            int length = 0;
            int rCode = 0;

            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref rCode);
            return rCode;
        }

        public int CopyStringtoPS(string text, int row, int col)
        {
            int functionId = 15;
            string inputString = text;
            int length = text.Length;
            // The fourth slot carries the target position in and is returned after the call, so
            // the caller gets whatever value the callee left there.
            int position = ConvertToPSPosition(row, col);

            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref position);
            
            return position;
        }

        public int SendKey(string keyStrokes)
        {
            int functionId = 3;
            string inputString = keyStrokes;
            int length = keyStrokes.Length; // I suppose that's equivalent to a strlen in C
            // Zero goes in, and the value left here after the call is the method's result.
            int position = 0;

            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref position);
            return position;
        }

        // Functions that relate to host output

        public StringBuilder CopyPS() { 
            int functionId = 5;
            StringBuilder ps = new StringBuilder(3000); // entire PS is ~2000 columns, plus null
            int length = 0; // overwritten with actual length after the call
            int rCode = 0; 

            // Only the buffer is returned; rCode and length stay local to this method.
            NativeMethods.hllapi(ref functionId, ps, ref length, ref rCode);
            return ps;
        }

        public int QueryCursorLocation()
        {
            int functionId = 7;
            string inputString = string.Empty; 
            int position = 0; // overwritten with position.
            int rCode = 0; // return code

            // The third slot, which other calls use for a length, is the one read back as the
            // cursor position. All the overloads without row and column depend on this value.
            NativeMethods.hllapi(ref functionId, ref inputString, ref position, ref rCode);

            return position;
        }

        public int QueryFieldAttribute(char sessionId, int row, int col)
        {
            int functionId = 14;
            string inputString = string.Empty;
            int attribute = 0;
            int position = ConvertToPSPosition(row, col);
            // The attribute comes back in the third slot, and the target position goes in through
            // the fourth.
            NativeMethods.hllapi(ref functionId, ref inputString, ref attribute, ref position);

            return attribute;
        }

        public int SearchPS(string searchText)
        {
            int functionId = 6;
            // Passed as a StringBuilder buffer, unlike SearchField, which passes a ref string.
            StringBuilder commandString = new StringBuilder();
            commandString.Append(searchText);
            int length = searchText.Length;
            int position = 0; // output to show if it either succeeds or fails.

            NativeMethods.hllapi(ref functionId, commandString, ref length, ref position);
            // A zero in the fourth slot means success, and the value left in length is returned;
            // any other value becomes -1, so the callee's own code is not passed on.
            if (position == 0)
            {
                return length;
            }
            return -1;
        }

        public int SetCursor(int row, int col)
        {
            int functionId = 40;
            string inputString = string.Empty;
            int length = 0;
            int position = ConvertToPSPosition(row, col);

            // The fourth slot carries the new position in and is returned after the call.
            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref position);
            return position;
        }

        // The following functions are specialized for manipulating 3270 data fields
        public int CopyStringtoField(int row, int col, string text)
        {
            int functionId = 33;
            string inputString = text;
            int length = text.Length;
            int position = ConvertToPSPosition(row, col);

            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref position);
            
            // A non-zero fourth slot after the call is returned as is; zero means the copy went
            // through, and the length is returned instead. For example, "ABC" at row 1, col 1
            // sends position 1 and returns 3 if the callee leaves length unchanged.
            if (position != 0)
            {
                return position;
            }
            return length;
        }

        public int CopyStringtoField(string text)
        {
            int functionId = 33;
            string inputString = text;
            int length = text.Length;
            // Makes a second native call first, querying the cursor and using its position as the
            // target. Unlike the row-col overload, this one returns the fourth slot directly, so
            // success reads as zero rather than as a length.
            int position = QueryCursorLocation();
            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref position);
            return position;
        }

        public string CopyFieldtoString(int row, int col)
        {
            int functionId = 34;
            // keep instantiation of the string out of the argument positioning to
            // enable a Length response if null.
            StringBuilder destinationString = new StringBuilder(20);
            int length = destinationString.Capacity;
            int position = ConvertToPSPosition(row, col);

            NativeMethods.hllapi(ref functionId, destinationString, ref length, ref position);
            // A non-zero fourth slot yields null, so callers must check for null before using the
            // text.
            if (position != 0)
            {
                return null;
            }
            return destinationString.ToString();
        }

        public string CopyFieldtoString()
        {
            int functionId = 34;
            StringBuilder destinationString = new StringBuilder(20);
            int length = destinationString.Capacity;
            // Reads the field under the current cursor, found by an extra QueryCursorLocation call
            // before the copy.
            int position = QueryCursorLocation();
            
            NativeMethods.hllapi(ref functionId, destinationString, ref length, ref position);
            if (position != 0)
            {
                return null;
            }
            return destinationString.ToString();
        }

        // Return code of zero indicates start of a 3270 field, anything else error code
        public int FindFieldPosition(int row, int col)
        {
            int functionId = 31;
            // The same two-character option string is used by both FindFieldLength overloads.
            string inputString = "T ";
            int position = 0;
            int xlateCoordinates = ConvertToPSPosition(row, col);

            // The result comes back in the third slot, which starts at 0, while the fourth slot
            // carries the starting position in.
            NativeMethods.hllapi(ref functionId, ref inputString, ref position, ref xlateCoordinates);
            return position;
        }

        public int FindFieldPosition()
        {
            int functionId = 31;
            string inputString = "T ";
            int position = 0;
            // Starts from the cursor position found by a separate call made just before this one.
            int xlateCoordinates = QueryCursorLocation();

            NativeMethods.hllapi(ref functionId, ref inputString, ref position, ref xlateCoordinates);
            return position;
        }
       
        public int FindFieldLength(int row, int col)
        {
            // For example, row 3, col 10 sends position 170, and the field length is returned only
            // if the callee writes 0 back into this slot.
            int position = ConvertToPSPosition(row, col);
            string inputString = "T ";
            int length = 0;
            int functionNumber = 32;

            NativeMethods.hllapi(ref functionNumber, ref inputString, ref length, ref position);
            
            // the position is only changed if an error condition is determined
            if (position != 0)
            {
                return position;
            }
            return length;
        }

        public int FindFieldLength()
        {
            // Uses the cursor location from a prior native call as the starting position.
            int position = QueryCursorLocation();
            string inputString = "T ";
            int length = 0;
            int functionNumber = 32;

            NativeMethods.hllapi(ref functionNumber, ref inputString, ref length, ref position);

            // the position is only changed if an error condition is determined
            if (position != 0)
            {
                return position;
            }
            return length;
        }

        public int SearchField(int row, int col, string searchText)
        {
            // Int32 and int are the same type, so the arguments match those of the other overload.
            Int32 functionId = 30; 
            string inputString = searchText;
            Int32 length = searchText.Length;
            Int32 position = ConvertToPSPosition(row, col);

            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref position);

            // Returns the length slot on success and -1 on any non-zero fourth slot.
            return position == 0 ? length : -1;
        }

        public int SearchField(string searchText)
        {
            int functionId = 30;
            string inputString = searchText;
            int length = searchText.Length;
            // Searches from the cursor position found by a separate native call made first.
            int position = QueryCursorLocation();

            NativeMethods.hllapi(ref functionId, ref inputString, ref length, ref position);
            return position == 0 ? length : -1;
        }

        internal int ActivateEmulatorWindow()
        {
            // The session ID becomes the first character of the command string, followed by a
            // fixed parameter string.
            string inputString = _sessionId + "010080";
            int functionNumber = 104;
            int length = 17;
            int rCode = 0;
            NativeMethods.hllapi(ref functionNumber, ref inputString, ref length, ref rCode);
            return rCode;
        }

        public int ConnectWindowServices()
        {
            int functionNumber = 101;
            int nameFormat = 1;
            int rCode = 0;
            // Same session-ID and name-format arguments as ConnectPS, with function 101;
            // DisconnectWindowService mirrors this with 102.
            NativeMethods.hllapi(ref functionNumber, ref _sessionId, ref nameFormat, ref rCode);
            return rCode;
        }

        public int DisconnectWindowService()
        {
            int functionNumber = 102;
            int nameFormat = 1;
            int rCode = 0;
            NativeMethods.hllapi(ref functionNumber, ref _sessionId, ref nameFormat, ref rCode);
            return rCode;
        }

        public int LockWindowServicesApi(bool lockSpace)
        {
            int functionNumber = 61;
            // Builds the same three-character string as LockPsapi, for example "ALR" for session
            // 'A'; only the function number, 61, differs.
            string inputString = lockSpace ? "L" : "U";
            inputString = _sessionId + inputString + "R";
            int length = 3;
            int rCode = 0;

            NativeMethods.hllapi(ref functionNumber, ref inputString, ref length, ref rCode);
            return rCode;
        }

        public string QueryWindowCoordinates()
        {
            // Padding the single session character to 17 makes the string as long as the declared
            // length. The callee's output is read from the same string after the call, and
            // queryCode stays local.
            string queryString = _sessionId.ToString(CultureInfo.CurrentCulture).PadRight(17);
            int functionNumber = 103;
            int length = 17;
            int queryCode = 0;
            NativeMethods.hllapi(ref functionNumber, ref queryString, ref length, ref queryCode);

            return queryString;
        }

        public int StartHostNotification()
        {
            var functionNumber = 23;
            // Differs from QueryHostUpdate and StopHostNotification in its function number and in
            // passing 6 rather than 1 in the third slot.
            int nameFormat = 6;
            int rCode = 0;

            NativeMethods.hllapi(ref functionNumber, ref _sessionId, ref nameFormat, ref rCode);

            return rCode;
        }

        public int QueryHostUpdate()
        {
            int functionNumber = 24;
            int nameFormat = 1;
            int retCode = 0;
            // The session ID goes in by reference, and only retCode is returned.
            NativeMethods.hllapi(ref functionNumber, ref _sessionId, ref nameFormat, ref retCode);

            return retCode;
        }

        public int StopHostNotification()
        {
            var functionNumber = 25;
            // Here var infers int, so the arguments have the same types as in the other calls.
            var retCode = 0;
            int nameFormat = 1;
            NativeMethods.hllapi(ref functionNumber, ref _sessionId, ref nameFormat, ref retCode);
            return retCode;
        }
    }
}
