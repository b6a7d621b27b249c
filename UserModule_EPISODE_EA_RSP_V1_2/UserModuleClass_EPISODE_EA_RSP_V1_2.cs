/*
 * Drives a networked audio device with 16 outputs over a TCP socket that carries
 * newline-terminated JSON messages. FunctionMain connects to IP_ADDRESS on port 8080. When the
 * socket status handler sees status 2 it sends a login, and a login reply with status 200 starts
 * API_INIT, which asks for power, output sources, volumes and mute states. Pushes and analog
 * changes on the control inputs become JSON commands, built by MAKECMD and the key/value helpers
 * and sent through API_SEND. Each received line is routed by its "type" field in API_PARSERECEIVED
 * and parsed by small text-search helpers into the outputs and the G_OUTPUT_MUTE cache.
 */
using System;
using System.Collections.Generic;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_EPISODE_EA_RSP_V1_2
{
    /// <summary>
    /// Every handler and helper below works on the instance fields declared at the end of the
    /// class. G_SOCKETSTATUS gates all sending. G_OUTPUT_MUTE is written by replies and read by the
    /// mute toggle. G_SELECTED_OUTPUT and G_SELECTED_INPUT are shared between the two select
    /// handlers and API_SETOUTPUTSOURCE.
    /// </summary>
    public class UserModuleClass_EPISODE_EA_RSP_V1_2 : SplusObject
    {
        /// <summary>
        /// Static, so one lock object is shared by every instance of this module in the program
        /// rather than one per instance.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Wraps an optional JSON fragment into a command object whose first member is "type". With
        /// TYPE "get_powerstatus" and an empty JSON the result is {"type":"get_powerstatus"}. With
        /// TYPE "login" and JSON "username":"u","password":"p" it is
        /// {"type":"login","username":"u","password":"p"}. JSON must already be one or more
        /// comma-joined members without surrounding braces, because it is pasted in unchanged.
        /// </summary>
        private CrestronString MAKECMD (  SplusExecutionContext __context__, CrestronString TYPE , CrestronString JSON ) 
            { 
            CrestronString RETURN;
            // The 1024-character capacity bounds the whole command, type and fragment together.
            // API_SEND later copies the result, plus a line feed, into a 512-character buffer.
            RETURN  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1024, this );
            
            
            __context__.SourceCodeLine = 151;
            // An empty fragment takes the first format, so no dangling comma is left after the
            // type member.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Length( JSON ) < 1))  ) ) 
                {
                __context__.SourceCodeLine = 152;
                // Doubled braces in the format string are literal braces; single braces are
                // placeholders.
                MakeString ( RETURN , "{{\"type\":\"{0}\"}}", TYPE ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 154;
                MakeString ( RETURN , "{{\"type\":\"{0}\",{1}}}", TYPE , JSON ) ; 
                }
            
            
            __context__.SourceCodeLine = 157;
            return ( RETURN ) ; 
            
            }
            
        /// <summary>
        /// Emits "KEY":VALUE with the value left bare. VALUE can therefore be a number, an already
        /// quoted string or a whole array, such as the [{...}] payloads built by the set commands.
        /// Example: KEY "value" with VALUE [{"index":0,"value":"1"}] gives
        /// "value":[{"index":0,"value":"1"}].
        /// </summary>
        private CrestronString MAKEKVPAIRNOQUOTES (  SplusExecutionContext __context__, CrestronString KEY , CrestronString VALUE ) 
            { 
            CrestronString RETURN;
            RETURN  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 512, this );
            
            __context__.SourceCodeLine = 164;
            MakeString ( RETURN , "\"{0}\":{1}", KEY , VALUE ) ; 
            __context__.SourceCodeLine = 166;
            return ( RETURN ) ; 
            
            }
            
        /// <summary>
        /// Wraps VALUE in quotes and hands it to MAKEKVPAIRNOQUOTES, so KEY "value" with VALUE 1
        /// becomes "value":"1". VALUE is placed between the quotes unchanged, with no escaping
        /// applied.
        /// </summary>
        private CrestronString MAKEKVPAIR (  SplusExecutionContext __context__, CrestronString KEY , CrestronString VALUE ) 
            { 
            CrestronString QVALUE;
            QVALUE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 512, this );
            
            
            __context__.SourceCodeLine = 173;
            MakeString ( QVALUE , "\"{0}\"", VALUE ) ; 
            __context__.SourceCodeLine = 175;
            return ( MAKEKVPAIRNOQUOTES( __context__ , KEY, QVALUE ) ) ; 
            
            }
            
        /// <summary>
        /// Writes an unquoted integer member; the ushort is formatted through a short, so KEY
        /// "index" with VALUE 3 gives "index":3. Every per-output payload uses it for its "index"
        /// member, which carries the zero-based output number.
        /// </summary>
        private CrestronString MAKEKVPAIRINT (  SplusExecutionContext __context__, CrestronString KEY , ushort VALUE ) 
            { 
            CrestronString RETURN;
            RETURN  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 512, this );
            
            
            __context__.SourceCodeLine = 182;
            MakeString ( RETURN , "\"{0}\":{1:d}", KEY , (short)( VALUE )) ; 
            __context__.SourceCodeLine = 184;
            return ( RETURN ) ; 
            
            }
            
        /// <summary>
        /// Reads a bare integer that follows the first occurrence of VALUE in DATA, or returns -1,
        /// which becomes 65535 once cast to ushort, when VALUE is not found. Trace with DATA
        /// {"type":"login","status":200} and VALUE "status": removing through "status" and then
        /// through the next colon leaves 200}. No comma remains, so the last character is dropped
        /// and Atoi gives 200. If ,"x":1} followed instead, Find(",") would be 4 and Left(3) would
        /// again give "200".
        /// </summary>
        private ushort GETINT (  SplusExecutionContext __context__, CrestronString DATA , CrestronString VALUE ) 
            { 
            ushort POS = 0;
            
            CrestronString TEMP;
            CrestronString DATACOPY;
            TEMP  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 128, this );
            DATACOPY  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1024, this );
            
            
            __context__.SourceCodeLine = 193;
            // Works on a copy because Remove consumes text from the string it searches. DATA stays
            // whole for any later lookups the caller makes on the same reply.
            SetString ( DATA , (int)( 1 ) , DATACOPY ) ; 
            __context__.SourceCodeLine = 195;
            // Find matches VALUE as plain text anywhere in the copy, so the key is taken at its
            // first occurrence, even if that text also appears earlier inside another key or
            // value. Positions are one-based, and 0 means absent.
            POS = (ushort) ( Functions.Find( VALUE , DATACOPY ) ) ; 
            __context__.SourceCodeLine = 197;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( POS  ==  0 ))  ) ) 
                {
                __context__.SourceCodeLine = 198;
                // Callers detect this value by wraparound. Adding 1 to 65535 and casting back to
                // ushort gives 0, which is why API_PARSE_SOURCES and API_PARSE_VOLUME test the
                // incremented index for less than 1.
                return (ushort)( Functions.ToInteger( -(1) ) ) ; 
                }
            
            __context__.SourceCodeLine = 200;
            // Remove returns and deletes everything up to and including the match, so the copy now
            // starts with the key's closing quote. The second Remove strips that quote and the
            // colon.
            TEMP  .UpdateValue ( Functions.Remove ( VALUE , DATACOPY )  ) ; 
            __context__.SourceCodeLine = 201;
            TEMP  .UpdateValue ( Functions.Remove ( ":" , DATACOPY )  ) ; 
            __context__.SourceCodeLine = 203;
            // A comma ends the number when more members follow it in the same object.
            POS = (ushort) ( Functions.Find( "," , DATACOPY ) ) ; 
            __context__.SourceCodeLine = 205;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( POS  > 0 ))  ) ) 
                {
                __context__.SourceCodeLine = 206;
                return (ushort)( Functions.Atoi( Functions.Left( DATACOPY, (int)((POS - 1)) ) ) ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 208;
                // Without a comma the integer is the last member, so the final character is
                // dropped before conversion.
                return (ushort)( Functions.Atoi( Functions.Left( DATACOPY, (int)((Functions.Length( DATACOPY ) - 1)) ) ) ) ; 
                }
            
            
            }
            
        /// <summary>
        /// Reads a quoted string value that follows the first occurrence of VALUE in DATA, or
        /// returns an empty string when VALUE is absent. Trace with {"type":"login","status":200}
        /// and VALUE "type": removing through "type" and then through the colon leaves
        /// "login","status":200}. GetC drops the opening quote, Find locates the closing quote at
        /// 6, and Left(5) returns login. The value is taken to end at the next quote character.
        /// </summary>
        private CrestronString GETVALUE (  SplusExecutionContext __context__, CrestronString DATA , CrestronString VALUE ) 
            { 
            ushort POS = 0;
            
            CrestronString TEMP;
            CrestronString DATACOPY;
            TEMP  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 128, this );
            DATACOPY  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1024, this );
            
            
            __context__.SourceCodeLine = 218;
            SetString ( DATA , (int)( 1 ) , DATACOPY ) ; 
            __context__.SourceCodeLine = 220;
            POS = (ushort) ( Functions.Find( VALUE , DATACOPY ) ) ; 
            __context__.SourceCodeLine = 222;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( POS  ==  0 ))  ) ) 
                {
                __context__.SourceCodeLine = 223;
                return ( "" ) ; 
                }
            
            __context__.SourceCodeLine = 225;
            TEMP  .UpdateValue ( Functions.Remove ( VALUE , DATACOPY )  ) ; 
            __context__.SourceCodeLine = 226;
            TEMP  .UpdateValue ( Functions.Remove ( ":" , DATACOPY )  ) ; 
            __context__.SourceCodeLine = 227;
            // GetC removes and returns the first character, here the value's opening quote. The
            // returned code is stored in POS only to be overwritten on the next step.
            POS = (ushort)( Functions.GetC( DATACOPY ) ) ; 
            __context__.SourceCodeLine = 229;
            // The first remaining quote is the value's closing quote, so everything before it is
            // the value text.
            POS = (ushort) ( Functions.Find( "\"" , DATACOPY ) ) ; 
            __context__.SourceCodeLine = 231;
            return ( Functions.Left( DATACOPY, (int)((POS - 1)) ) ) ; 
            
            }
            
        /// <summary>
        /// Returns the whole JSON object or array that follows the first occurrence of VALUE,
        /// including its outer braces or brackets. It returns an empty string when VALUE is absent
        /// or when the value starts with neither "{" nor "[". Nesting is tracked by pairing openers
        /// and closers of the same bracket kind only. The parse handlers use it to lift the "value"
        /// array out of a reply before walking it with GETARRAYCOUNT and GETARRAYITEM.
        /// </summary>
        private CrestronString GETOBJECT (  SplusExecutionContext __context__, CrestronString DATA , CrestronString VALUE ) 
            { 
            ushort POS = 0;
            // OPENPOS starts at 1, the position of the outer opener once the key and colon are
            // removed, so the first search for a nested opener begins at position 2.
            ushort OPENPOS = 1;
            
            CrestronString FGC;
            CrestronString LGC;
            CrestronString TEMPVALUE;
            CrestronString DATACOPY;
            // Two-character buffers hold the single opening character and its matching closer.
            FGC  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 2, this );
            LGC  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 2, this );
            TEMPVALUE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 128, this );
            DATACOPY  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1024, this );
            
            
            __context__.SourceCodeLine = 242;
            SetString ( DATA , (int)( 1 ) , DATACOPY ) ; 
            __context__.SourceCodeLine = 244;
            POS = (ushort) ( Functions.Find( VALUE , DATACOPY ) ) ; 
            __context__.SourceCodeLine = 246;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( POS  ==  0 ))  ) ) 
                {
                __context__.SourceCodeLine = 247;
                return ( "" ) ; 
                }
            
            __context__.SourceCodeLine = 249;
            TEMPVALUE  .UpdateValue ( Functions.Remove ( VALUE , DATACOPY )  ) ; 
            __context__.SourceCodeLine = 250;
            TEMPVALUE  .UpdateValue ( Functions.Remove ( ":" , DATACOPY )  ) ; 
            __context__.SourceCodeLine = 253;
            // After the two Removes the copy starts exactly at the value, so its first character
            // decides whether an object or an array follows. No space may sit between the colon
            // and the value.
            MakeString ( FGC , "{0}", Functions.Left( DATACOPY, (int)(1) ) ) ; 
            __context__.SourceCodeLine = 256;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( FGC  ==  "{" ))  ) ) 
                {
                __context__.SourceCodeLine = 257;
                LGC  .UpdateValue ( "}"  ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 258;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( FGC  ==  "[" ))  ) ) 
                    {
                    __context__.SourceCodeLine = 259;
                    LGC  .UpdateValue ( "]"  ) ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 261;
                    return ( "" ) ; 
                    }
                
                }
            
            __context__.SourceCodeLine = 267;
            // Starts at the first closer. If another opener of the same kind sits before it, that
            // closer belongs to a nested level.
            POS = (ushort) ( Functions.Find( LGC , DATACOPY ) ) ; 
            __context__.SourceCodeLine = 269;
            // Each pass pairs the next inner opener with the next closer, until no opener remains
            // before the current closer. Example with {"a":{"b":1}} at the front of the copy: the
            // first "}" is at 12 and an inner "{" is found at 6, so POS moves to the next "}" at
            // 13. No further "{" exists, and Left(13) returns the full object.
            while ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.TestForTrue( Functions.BoolToInt( Functions.Find( FGC , DATACOPY , (int)((OPENPOS + 1)) ) != 0 ) ) && Functions.TestForTrue( Functions.BoolToInt( POS > Functions.Find( FGC , DATACOPY , (int)((OPENPOS + 1)) ) ) )))  ) ) 
                { 
                __context__.SourceCodeLine = 270;
                OPENPOS = (ushort) ( Functions.Find( FGC , DATACOPY , (int)((OPENPOS + 1)) ) ) ; 
                __context__.SourceCodeLine = 271;
                POS = (ushort) ( Functions.Find( LGC , DATACOPY , (int)((POS + 1)) ) ) ; 
                __context__.SourceCodeLine = 269;
                } 
            
            __context__.SourceCodeLine = 274;
            // Left with length POS keeps the matching closer itself.
            return ( Functions.Left( DATACOPY, (int)(POS) ) ) ; 
            
            }
            
        /// <summary>
        /// Counts the elements of a JSON array by counting "}," separators, so it expects an array
        /// of objects such as [{...},{...}]. It returns -1 (65535 as ushort) unless the text starts
        /// with "[" and ends with "]". "[]" gives 0, and a single element with no separator gives
        /// 1. Example: [{"index":0,"value":"1"},{"index":1,"value":"2"}] contains one "}," and
        /// returns 2. A "}," inside an element, such as a nested object followed by another member,
        /// is counted as a separator too.
        /// </summary>
        private ushort GETARRAYCOUNT (  SplusExecutionContext __context__, CrestronString ARRAY ) 
            { 
            ushort OCTEST = 0;
            
            ushort COUNT = 0;
            __context__.SourceCodeLine = 285;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Left( ARRAY, (int)(1) ) != "["))  ) ) 
                {
                __context__.SourceCodeLine = 286;
                return (ushort)( Functions.ToInteger( -(1) ) ) ; 
                }
            
            __context__.SourceCodeLine = 287;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Right( ARRAY, (int)(1) ) != "]"))  ) ) 
                {
                __context__.SourceCodeLine = 288;
                return (ushort)( Functions.ToInteger( -(1) ) ) ; 
                }
            
            __context__.SourceCodeLine = 291;
            OCTEST = (ushort) ( Functions.Find( "}," , ARRAY ) ) ; 
            __context__.SourceCodeLine = 293;
            // No separator means zero or one element; anything longer than the two brackets is
            // taken as one element.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( OCTEST  ==  0 ))  ) ) 
                {
                __context__.SourceCodeLine = 294;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( ARRAY ) > 2 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 295;
                    return (ushort)( 1 ) ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 297;
                    return (ushort)( 0 ) ; 
                    }
                
                }
            
            __context__.SourceCodeLine = 300;
            // Each separator found marks one element boundary. Searching from OCTEST+2 starts just
            // past the current "},", so the same separator is not counted twice.
            while ( Functions.TestForTrue  ( ( Functions.BoolToInt( OCTEST != 0 ))  ) ) 
                { 
                __context__.SourceCodeLine = 301;
                COUNT = (ushort) ( (COUNT + 1) ) ; 
                __context__.SourceCodeLine = 302;
                OCTEST = (ushort) ( Functions.Find( "}," , ARRAY , (int)((OCTEST + 2)) ) ) ; 
                __context__.SourceCodeLine = 300;
                } 
            
            __context__.SourceCodeLine = 305;
            // The last element has no trailing separator, so the count is the number of boundaries
            // plus one.
            COUNT = (ushort) ( (COUNT + 1) ) ; 
            __context__.SourceCodeLine = 307;
            return (ushort)( COUNT ) ; 
            
            }
            
        /// <summary>
        /// Returns the one-based INDEX-th element of an array of objects, including its braces, or
        /// an empty string when INDEX exceeds GETARRAYCOUNT. Elements are cut at the same "},"
        /// boundaries that GETARRAYCOUNT counts, so both agree on numbering. An INDEX of 0 skips
        /// the walk and returns the first element. Callers pass CURRENT from 1 up to the count.
        /// </summary>
        private CrestronString GETARRAYITEM (  SplusExecutionContext __context__, CrestronString ARRAY , ushort INDEX ) 
            { 
            ushort NOTE = 0;
            
            ushort NOTENT = 0;
            ushort COPEN = 0;
            __context__.SourceCodeLine = 317;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( INDEX > GETARRAYCOUNT( __context__ , ARRAY ) ))  ) ) 
                {
                __context__.SourceCodeLine = 318;
                return ( "" ) ; 
                }
            
            __context__.SourceCodeLine = 320;
            NOTE = (ushort) ( Functions.Find( "}," , ARRAY ) ) ; 
            __context__.SourceCodeLine = 323;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NOTE == 0 ))  ) ) 
                {
                __context__.SourceCodeLine = 324;
                // With a single element, the array is returned without its first and last
                // characters, the brackets, so [{"a":1}] becomes {"a":1}.
                return ( Functions.Mid( ARRAY, 2, (int)(Functions.Length( ARRAY ) - 2) ) ) ; 
                }
            
            __context__.SourceCodeLine = 328;
            // NOTENT counts which element NOTE currently ends. COPEN is where that element starts;
            // position 2 is just after "[".
            NOTENT = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 329;
            COPEN = (ushort) ( 2 ) ; 
            __context__.SourceCodeLine = 331;
            // Each step moves the start to two past the previous "}," and finds the next
            // separator. Trace with [{"a":1},{"a":2}]: the first "}," is at 8. For INDEX 2, COPEN
            // becomes 10 and no further "}," is found.
            while ( Functions.TestForTrue  ( ( Functions.BoolToInt( NOTENT < INDEX ))  ) ) 
                { 
                __context__.SourceCodeLine = 332;
                COPEN = (ushort) ( (NOTE + 2) ) ; 
                __context__.SourceCodeLine = 333;
                NOTENT = (ushort) ( (NOTENT + 1) ) ; 
                __context__.SourceCodeLine = 334;
                NOTE = (ushort) ( Functions.Find( "}," , ARRAY , (int)(COPEN) ) ) ; 
                __context__.SourceCodeLine = 331;
                } 
            
            __context__.SourceCodeLine = 338;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( NOTE == 0 ))  ) ) 
                {
                __context__.SourceCodeLine = 339;
                NOTE = (ushort) ( Functions.Find( "}" , ARRAY , (int)(COPEN) ) ) ; 
                }
            
            __context__.SourceCodeLine = 342;
            // The length NOTE-COPEN+1 keeps the closing brace. For INDEX 1 this is Mid(2, 7),
            // giving {"a":1}. For INDEX 2 it is Mid(10, 7), giving {"a":2}.
            return ( Functions.Mid( ARRAY, (int)(COPEN), (int)((NOTE - COPEN + 1)) ) ) ; 
            
            }
            
        /// <summary>
        /// Turns a socket status code into text for the trace log. Codes 0 to 8 have names, and
        /// anything else reads "Unknown error". Code 2, Connected, is the value the rest of the
        /// module tests for in G_SOCKETSTATUS.
        /// </summary>
        private CrestronString GETSOCKETERROR (  SplusExecutionContext __context__, ushort ERROR ) 
            { 
            __context__.SourceCodeLine = 347;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ERROR == 0 ))  ) ) 
                {
                __context__.SourceCodeLine = 348;
                return ( "Not Connected" ) ; 
                }
            
            __context__.SourceCodeLine = 350;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ERROR == 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 351;
                return ( "Waiting for Connection" ) ; 
                }
            
            __context__.SourceCodeLine = 353;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ERROR == 2 ))  ) ) 
                {
                __context__.SourceCodeLine = 354;
                return ( "Connected" ) ; 
                }
            
            __context__.SourceCodeLine = 356;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ERROR == 3 ))  ) ) 
                {
                __context__.SourceCodeLine = 357;
                return ( "Connection Failed" ) ; 
                }
            
            __context__.SourceCodeLine = 359;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ERROR == 4 ))  ) ) 
                {
                __context__.SourceCodeLine = 360;
                return ( "Connection Broken Remotely" ) ; 
                }
            
            __context__.SourceCodeLine = 362;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ERROR == 5 ))  ) ) 
                {
                __context__.SourceCodeLine = 363;
                return ( "Connection Broken Locally" ) ; 
                }
            
            __context__.SourceCodeLine = 365;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ERROR == 6 ))  ) ) 
                {
                __context__.SourceCodeLine = 366;
                return ( "Performing DNS Lookup" ) ; 
                }
            
            __context__.SourceCodeLine = 368;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ERROR == 7 ))  ) ) 
                {
                __context__.SourceCodeLine = 369;
                return ( "DNS Lookup Failed" ) ; 
                }
            
            __context__.SourceCodeLine = 371;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ERROR == 8 ))  ) ) 
                {
                __context__.SourceCodeLine = 372;
                return ( "DNS Name Resolved" ) ; 
                }
            
            __context__.SourceCodeLine = 374;
            return ( "Unknown error" ) ; 
            
            }
            
        /// <summary>
        /// Appends a line feed to CMD and writes it to the TCP client, and does nothing while
        /// G_SOCKETSTATUS is anything but 2. Every command in the module goes through here, so
        /// framing and the connected check are applied in one place. A negative SocketSend result
        /// is only traced; the command is neither queued nor retried.
        /// </summary>
        private void API_SEND (  SplusExecutionContext __context__, CrestronString CMD ) 
            { 
            short RESULT = 0;
            
            CrestronString DATA;
            // 512 characters must hold the whole command plus the line feed.
            DATA  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 512, this );
            
            
            __context__.SourceCodeLine = 386;
            // Commands issued before the connection is up, such as presses during start-up, are
            // dropped rather than held.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( G_SOCKETSTATUS != 2 ))  ) ) 
                {
                __context__.SourceCodeLine = 387;
                return ; 
                }
            
            __context__.SourceCodeLine = 390;
            // Chr(10) is the line feed. The receive handler splits incoming data on the same
            // character.
            MakeString ( DATA , "{0}{1}", CMD , Functions.Chr (  (int) ( 10 ) ) ) ; 
            __context__.SourceCodeLine = 391;
            RESULT = (short) ( Functions.SocketSend( CLIENT , DATA ) ) ; 
            __context__.SourceCodeLine = 393;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( RESULT >= 0 ))  ) ) 
                {
                __context__.SourceCodeLine = 394;
                // A command that contains a "password" key is traced as [login], so the password
                // text does not appear in the trace output.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Find( "\"password\"" , CMD ) > 0 ))  ) ) 
                    {
                    Trace( "(API_Send) Sent[login]\r\n") ; 
                    }
                
                else 
                    {
                    Trace( "(API_Send) Sent[{0}]\r\n", CMD ) ; 
                    }
                
                }
            
            else 
                {
                __context__.SourceCodeLine = 396;
                Trace( "[ERROR] (API_Send) Unable to communicate with device!\r\n") ; 
                }
            
            
            }
            
        /// <summary>
        /// STATE is sent as a quoted string. POWER_ON therefore produces
        /// {"type":"set_powerstatus","value":"1"}, and POWER_OFF produces the same with "0".
        /// </summary>
        private void API_SETPOWER (  SplusExecutionContext __context__, CrestronString STATE ) 
            { 
            __context__.SourceCodeLine = 402;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_powerstatus", MAKEKVPAIR( __context__ , "value", STATE) )) ; 
            
            }
            
        /// <summary>
        /// Builds a login command carrying the USERNAME and PASSWORD parameter values as quoted
        /// strings. It is sent when the socket reaches status 2 and again whenever a reply carries
        /// status 402. The reply of type login is handled in API_PARSE_LOGIN.
        /// </summary>
        private void API_LOGIN (  SplusExecutionContext __context__ ) 
            { 
            CrestronString PAYLOAD;
            PAYLOAD  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 410;
            MakeString ( PAYLOAD , "{0},{1}", MAKEKVPAIR( __context__ , "username", USERNAME) , MAKEKVPAIR( __context__ , "password", PASSWORD) ) ; 
            __context__.SourceCodeLine = 412;
            API_SEND (  __context__ , MAKECMD( __context__ , "login", PAYLOAD) ) ; 
            
            }
            
        /// <summary>
        /// This query and the three below send a bare type with no other members. Their replies
        /// come back through API_PARSERECEIVED under the same type names.
        /// </summary>
        private void API_GETPOWER (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 417;
            API_SEND (  __context__ , MAKECMD( __context__ , "get_powerstatus", "" )) ; 
            
            }
            
        /// <summary>
        /// Source replies are handled by API_PARSE_SOURCES, which expects a "value" array of
        /// index/value objects.
        /// </summary>
        private void API_GETOUTPUTSOURCE (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 423;
            API_SEND (  __context__ , MAKECMD( __context__ , "get_outputsource1", "" )) ; 
            
            }
            
        /// <summary>
        /// Volume replies are handled by API_PARSE_VOLUME. This query is also sent on every volume
        /// button release.
        /// </summary>
        private void API_GETOUTPUTVOLUME (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 428;
            API_SEND (  __context__ , MAKECMD( __context__ , "get_outputvol", "" )) ; 
            
            }
            
        /// <summary>
        /// Mute replies only refresh the G_OUTPUT_MUTE cache, in API_PARSE_MUTE.
        /// </summary>
        private void API_GETMUTEOUTPUT (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 433;
            API_SEND (  __context__ , MAKECMD( __context__ , "get_muteoutput", "" )) ; 
            
            }
            
        /// <summary>
        /// Routes input INPUT to zero-based output OUTPUT once both have been chosen; 99 on either
        /// side means that side has not been chosen since the last route. Example: output button 3
        /// and then input button 5 give OUTPUT 2 and INPUT 5, and send
        /// {"type":"set_outputsource1","value":[{"index":2,"value":"5"}]}.
        /// </summary>
        private void API_SETOUTPUTSOURCE (  SplusExecutionContext __context__, ushort OUTPUT , ushort INPUT ) 
            { 
            CrestronString PAYLOAD;
            PAYLOAD  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 440;
            // The first of the two presses arrives while the other side is still 99 and stops
            // here; only the second press completes the pair.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.BoolToInt( OUTPUT == 99 ) ) || Functions.TestForTrue( Functions.BoolToInt( INPUT == 99 ) ) ))  ) ) 
                {
                __context__.SourceCodeLine = 441;
                return ; 
                }
            
            __context__.SourceCodeLine = 443;
            Trace( "(API_SetOutputSource) Output[{0:d}] Input[{1:d}]\r\n", (short)( OUTPUT ), (short)( INPUT )) ; 
            __context__.SourceCodeLine = 445;
            // The input number goes out as a quoted string, while the output index is a bare
            // integer.
            MakeString ( PAYLOAD , "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index", (ushort)( OUTPUT )) , MAKEKVPAIR( __context__ , "value", Functions.ItoA (  (int) ( INPUT ) )) ) ; 
            __context__.SourceCodeLine = 448;
            // Both selections go back to 99 after each route. The next route therefore needs a
            // fresh output press and a fresh input press again, in either order.
            G_SELECTED_INPUT = (ushort) ( 99 ) ; 
            __context__.SourceCodeLine = 449;
            G_SELECTED_OUTPUT = (ushort) ( 99 ) ; 
            __context__.SourceCodeLine = 451;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_outputsource1", MAKEKVPAIRNOQUOTES( __context__ , "value", PAYLOAD) )) ; 
            
            }
            
        /// <summary>
        /// Sets the absolute volume of zero-based output OUTPUT to LEVEL. LEVEL is formatted as a
        /// signed decimal and sent as a quoted string. Example: OUTPUT 0 and LEVEL -20 give
        /// {"type":"set_outputvol","value":[{"index":0,"value":"-20"}]}.
        /// </summary>
        private void API_SETOUTPUTVOLUME (  SplusExecutionContext __context__, ushort OUTPUT , short LEVEL ) 
            { 
            CrestronString TVALUE;
            CrestronString PAYLOAD;
            PAYLOAD  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
            TVALUE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 16, this );
            
            
            __context__.SourceCodeLine = 459;
            MakeString ( TVALUE , "{0:d}", (short)( LEVEL )) ; 
            __context__.SourceCodeLine = 461;
            MakeString ( PAYLOAD , "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index", (ushort)( OUTPUT )) , MAKEKVPAIR( __context__ , "value", TVALUE) ) ; 
            __context__.SourceCodeLine = 463;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_outputvol", MAKEKVPAIRNOQUOTES( __context__ , "value", PAYLOAD) )) ; 
            
            }
            
        /// <summary>
        /// Sends one vol_up step for zero-based output OUTPUT per call. The push handler calls it
        /// once per press, and the release handler then reads the volumes back.
        /// </summary>
        private void API_OUTPUTVOLUMEUP (  SplusExecutionContext __context__, ushort OUTPUT ) 
            { 
            CrestronString PAYLOAD;
            PAYLOAD  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 469;
            MakeString ( PAYLOAD , "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index", (ushort)( OUTPUT )) , MAKEKVPAIR( __context__ , "value", "vol_up") ) ; 
            __context__.SourceCodeLine = 471;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_outputvolsign", MAKEKVPAIRNOQUOTES( __context__ , "value", PAYLOAD) )) ; 
            
            }
            
        /// <summary>
        /// Works like API_OUTPUTVOLUMEUP but sends vol_down; both use the set_outputvolsign type.
        /// </summary>
        private void API_OUTPUTVOLUMEDOWN (  SplusExecutionContext __context__, ushort OUTPUT ) 
            { 
            CrestronString PAYLOAD;
            PAYLOAD  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 477;
            MakeString ( PAYLOAD , "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index", (ushort)( OUTPUT )) , MAKEKVPAIR( __context__ , "value", "vol_down") ) ; 
            __context__.SourceCodeLine = 479;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_outputvolsign", MAKEKVPAIRNOQUOTES( __context__ , "value", PAYLOAD) )) ; 
            
            }
            
        /// <summary>
        /// Flips the cached mute state of zero-based output OUTPUT and sends the new state as "1"
        /// or "0". The cache is flipped before sending, whatever the send result, so it holds the
        /// requested state until a get_muteoutput reply rewrites it in API_PARSE_MUTE. OUTPUT comes
        /// from a 16-wide input array minus one, so it stays within slots 0 to 15 of the 17-slot
        /// cache.
        /// </summary>
        private void API_TOGGLEOUTPUTMUTE (  SplusExecutionContext __context__, ushort OUTPUT ) 
            { 
            CrestronString TSTATE;
            CrestronString PAYLOAD;
            PAYLOAD  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
            // Two characters are enough for the single digit.
            TSTATE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 2, this );
            
            
            __context__.SourceCodeLine = 490;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( G_OUTPUT_MUTE[ OUTPUT ] == 0 ))  ) ) 
                { 
                __context__.SourceCodeLine = 491;
                TSTATE  .UpdateValue ( "1"  ) ; 
                __context__.SourceCodeLine = 492;
                G_OUTPUT_MUTE [ OUTPUT ]  = (ushort) ( 1 ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 494;
                TSTATE  .UpdateValue ( "0"  ) ; 
                __context__.SourceCodeLine = 495;
                G_OUTPUT_MUTE [ OUTPUT ]  = (ushort) ( 0 ) ; 
                } 
            
            
            __context__.SourceCodeLine = 498;
            MakeString ( PAYLOAD , "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index", (ushort)( OUTPUT )) , MAKEKVPAIR( __context__ , "value", TSTATE) ) ; 
            __context__.SourceCodeLine = 500;
            API_SEND (  __context__ , MAKECMD( __context__ , "set_muteoutput", MAKEKVPAIRNOQUOTES( __context__ , "value", PAYLOAD) )) ; 
            
            }
            
        /// <summary>
        /// Asks for the full device state after a successful login. Each reply is routed by its
        /// type back into the matching parse method, which sets the outputs.
        /// </summary>
        private void API_INIT (  SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 505;
            Trace( "(API_Init)\r\n") ; 
            __context__.SourceCodeLine = 507;
            API_GETPOWER (  __context__ ) ; 
            __context__.SourceCodeLine = 508;
            API_GETOUTPUTSOURCE (  __context__ ) ; 
            __context__.SourceCodeLine = 509;
            API_GETOUTPUTVOLUME (  __context__ ) ; 
            __context__.SourceCodeLine = 510;
            API_GETMUTEOUTPUT (  __context__ ) ; 
            
            }
            
        /// <summary>
        /// Reads the numeric "status" of a login reply. 200 counts as success and starts API_INIT.
        /// Any other value, including an absent status, only traces a failure. No retry is made
        /// here; another login is sent only when a later reply carries status 402 or the socket
        /// reaches Connected again.
        /// </summary>
        private void API_PARSE_LOGIN (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            ushort RESULT = 0;
            
            __context__.SourceCodeLine = 519;
            RESULT = (ushort) ( GETINT( __context__ , DATA, "status") ) ; 
            __context__.SourceCodeLine = 521;
            Trace( "(API_Parse_Login) Status[{0:d}]\r\n", (short)( RESULT )) ; 
            __context__.SourceCodeLine = 523;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( RESULT == 200 ))  ) ) 
                {
                __context__.SourceCodeLine = 524;
                Trace( "Successfully logged in!\r\n") ; 
                __context__.SourceCodeLine = 525;
                API_INIT (  __context__  ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 527;
                Trace( "Failed to login! Please double check username and password!\r\n") ; 
                }
            
            
            }
            
        /// <summary>
        /// Copies each output's current source from a get_outputsource1 reply into OUTPUT_SOURCE.
        /// The "value" array holds objects with a zero-based "index" and a quoted source number;
        /// for example, {"index":2,"value":"5"} sets OUTPUT_SOURCE[3] to 5. The first element that
        /// is empty, lacks an index, or has a source outside 1 to 16 ends the whole pass, so later
        /// elements are not applied.
        /// </summary>
        private void API_PARSE_SOURCES (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            ushort OUTPUTN = 0;
            
            ushort CURRENT = 0;
            ushort I = 0;
            ushort SOURCE = 0;
            
            CrestronString VALUE;
            CrestronString TEMPGET;
            VALUE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1024, this );
            TEMPGET  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 542;
            // GETOBJECT lifts the array after the first "value" text in the reply. Array elements
            // also have members named value, so this relies on the outer key coming first in the
            // line.
            VALUE  .UpdateValue ( GETOBJECT( __context__ , DATA, "value")  ) ; 
            __context__.SourceCodeLine = 543;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( VALUE ) < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 544;
                return ; 
                }
            
            __context__.SourceCodeLine = 546;
            // An empty array, [], gives 0 and stops here.
            OUTPUTN = (ushort) ( GETARRAYCOUNT( __context__ , VALUE ) ) ; 
            __context__.SourceCodeLine = 547;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( OUTPUTN < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 548;
                return ; 
                }
            
            __context__.SourceCodeLine = 550;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort)OUTPUTN; 
            int __FN_FORSTEP_VAL__1 = (int)1; 
            // CURRENT runs from 1 to OUTPUTN inclusive. The reversed-range branch of the condition
            // applies only to a negative step, which never occurs here.
            for ( CURRENT  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (CURRENT  >= __FN_FORSTART_VAL__1) && (CURRENT  <= __FN_FOREND_VAL__1) ) : ( (CURRENT  <= __FN_FORSTART_VAL__1) && (CURRENT  >= __FN_FOREND_VAL__1) ) ; CURRENT  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 551;
                TEMPGET  .UpdateValue ( GETARRAYITEM( __context__ , VALUE, (ushort)( CURRENT ))  ) ; 
                __context__.SourceCodeLine = 552;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( TEMPGET ) < 1 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 553;
                    return ; 
                    }
                
                __context__.SourceCodeLine = 555;
                // Adding 1 turns the device's zero-based index into the one-based array slot. An
                // absent index comes back as 65535 and wraps to 0, which the next test rejects.
                I = (ushort) ( (GETINT( __context__ , TEMPGET, "index") + 1) ) ; 
                __context__.SourceCodeLine = 556;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( I < 1 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 557;
                    return ; 
                    }
                
                __context__.SourceCodeLine = 559;
                // GETVALUE returns the quoted text, such as 5, and Atoi turns it into the number.
                SOURCE = (ushort) ( Functions.Atoi( GETVALUE( __context__ , TEMPGET, "value") ) ) ; 
                __context__.SourceCodeLine = 560;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.BoolToInt( SOURCE < 1 ) ) || Functions.TestForTrue( Functions.BoolToInt( SOURCE > 16 ) ) ))  ) ) 
                    {
                    __context__.SourceCodeLine = 561;
                    return ; 
                    }
                
                __context__.SourceCodeLine = 563;
                // OUTPUT_SOURCE is a one-based array of 16 analog outputs, so device indices 0 to
                // 15 fill slots 1 to 16.
                OUTPUT_SOURCE [ I]. Value = (ushort) ( SOURCE ) ; 
                __context__.SourceCodeLine = 550;
                } 
            
            
            }
            
        /// <summary>
        /// Copies each output's volume from a get_outputvol reply into OUTPUT_VOLUME. It uses the
        /// same array walk and the same zero-based to one-based index shift as API_PARSE_SOURCES.
        /// An empty element or an absent index ends the pass.
        /// </summary>
        private void API_PARSE_VOLUME (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            ushort OUTPUTN = 0;
            
            ushort CURRENT = 0;
            ushort O = 0;
            short OUTPUT_VOLUME_VAL = 0;
            
            CrestronString VALUE;
            CrestronString TEMPGET;
            VALUE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1024, this );
            TEMPGET  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 578;
            VALUE  .UpdateValue ( GETOBJECT( __context__ , DATA, "value")  ) ; 
            __context__.SourceCodeLine = 579;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( VALUE ) < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 580;
                return ; 
                }
            
            __context__.SourceCodeLine = 582;
            OUTPUTN = (ushort) ( GETARRAYCOUNT( __context__ , VALUE ) ) ; 
            __context__.SourceCodeLine = 583;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( OUTPUTN < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 584;
                return ; 
                }
            
            __context__.SourceCodeLine = 586;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort)OUTPUTN; 
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( CURRENT  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (CURRENT  >= __FN_FORSTART_VAL__1) && (CURRENT  <= __FN_FOREND_VAL__1) ) : ( (CURRENT  <= __FN_FORSTART_VAL__1) && (CURRENT  >= __FN_FOREND_VAL__1) ) ; CURRENT  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 587;
                TEMPGET  .UpdateValue ( GETARRAYITEM( __context__ , VALUE, (ushort)( CURRENT ))  ) ; 
                __context__.SourceCodeLine = 588;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( TEMPGET ) < 1 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 589;
                    return ; 
                    }
                
                __context__.SourceCodeLine = 591;
                O = (ushort) ( (GETINT( __context__ , TEMPGET, "index") + 1) ) ; 
                __context__.SourceCodeLine = 592;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( O < 1 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 593;
                    return ; 
                    }
                
                __context__.SourceCodeLine = 595;
                // The quoted volume text is converted with Atoi, held as a short, and then stored
                // as the ushort analog value; "10" becomes 10.
                OUTPUT_VOLUME_VAL = (short) ( Functions.Atoi( GETVALUE( __context__ , TEMPGET, "value") ) ) ; 
                __context__.SourceCodeLine = 597;
                OUTPUT_VOLUME [ O]. Value = (ushort) ( OUTPUT_VOLUME_VAL ) ; 
                __context__.SourceCodeLine = 586;
                } 
            
            
            }
            
        /// <summary>
        /// Updates the G_OUTPUT_MUTE cache from a get_muteoutput reply. It drives no output signal,
        /// and only API_TOGGLEOUTPUTMUTE reads the cache, to decide which state to send next. The
        /// cache is indexed by the device's zero-based index directly, without the +1 used for
        /// OUTPUT_SOURCE and OUTPUT_VOLUME.
        /// </summary>
        private void API_PARSE_MUTE (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            ushort OUTPUTN = 0;
            
            ushort CURRENT = 0;
            ushort I = 0;
            short MUTE = 0;
            
            CrestronString VALUE;
            CrestronString TEMPGET;
            VALUE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1024, this );
            TEMPGET  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 256, this );
            
            
            __context__.SourceCodeLine = 612;
            VALUE  .UpdateValue ( GETOBJECT( __context__ , DATA, "value")  ) ; 
            __context__.SourceCodeLine = 613;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( VALUE ) < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 614;
                return ; 
                }
            
            __context__.SourceCodeLine = 616;
            OUTPUTN = (ushort) ( GETARRAYCOUNT( __context__ , VALUE ) ) ; 
            __context__.SourceCodeLine = 617;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( OUTPUTN < 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 618;
                return ; 
                }
            
            __context__.SourceCodeLine = 620;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort)OUTPUTN; 
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( CURRENT  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (CURRENT  >= __FN_FORSTART_VAL__1) && (CURRENT  <= __FN_FOREND_VAL__1) ) : ( (CURRENT  <= __FN_FORSTART_VAL__1) && (CURRENT  >= __FN_FOREND_VAL__1) ) ; CURRENT  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 621;
                TEMPGET  .UpdateValue ( GETARRAYITEM( __context__ , VALUE, (ushort)( CURRENT ))  ) ; 
                __context__.SourceCodeLine = 622;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( TEMPGET ) < 1 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 623;
                    return ; 
                    }
                
                __context__.SourceCodeLine = 625;
                I = (ushort) ( GETINT( __context__ , TEMPGET, "index") ) ; 
                __context__.SourceCodeLine = 626;
                // The cache has 17 slots, 0 to 16, so any larger index stops the pass. An absent
                // index arrives as 65535 and is stopped here too.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( I > 16 ))  ) ) 
                    {
                    __context__.SourceCodeLine = 627;
                    return ; 
                    }
                
                __context__.SourceCodeLine = 629;
                MUTE = (short) ( Functions.Atoi( GETVALUE( __context__ , TEMPGET, "value") ) ) ; 
                __context__.SourceCodeLine = 630;
                // Only 0 and 1 are accepted as mute states; any other number ends the pass.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.BoolToInt( MUTE != 0 ) ) && Functions.TestForTrue( Functions.BoolToInt( MUTE != 1 ) ) ))  ) ) 
                    {
                    __context__.SourceCodeLine = 631;
                    return ; 
                    }
                
                __context__.SourceCodeLine = 633;
                G_OUTPUT_MUTE [ I]  = (ushort) ( MUTE ) ; 
                __context__.SourceCodeLine = 620;
                } 
            
            
            }
            
        /// <summary>
        /// Reads the quoted "value" of a get_powerstatus reply and drives POWER_STATE from it. "1"
        /// traces Power On, and every other value traces Power Off. POWER_STATE is set from Atoi of
        /// the same text, so "1" raises it and "0" lowers it.
        /// </summary>
        private void API_PARSE_POWER (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            CrestronString VALUE;
            VALUE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1024, this );
            
            
            __context__.SourceCodeLine = 641;
            VALUE  .UpdateValue ( GETVALUE( __context__ , DATA, "value")  ) ; 
            __context__.SourceCodeLine = 643;
            Trace( "(API_Parse_Power) Value[{0}]\r\n", VALUE ) ; 
            __context__.SourceCodeLine = 645;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( VALUE == "1" ))  ) ) 
                {
                __context__.SourceCodeLine = 646;
                Trace( "(API_Parse_Power) Power On\r\n") ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 648;
                Trace( "(API_Parse_Power) Power Off\r\n") ; 
                }
            
            __context__.SourceCodeLine = 651;
            POWER_STATE.Value = (ushort) ( Functions.Atoi( VALUE ) ) ; 
            
            }
            
        /// <summary>
        /// Routes one received line by its "type" value. A status of 402 takes priority over the
        /// type: a new login is sent and the line is not processed further. Replies of the three
        /// set_* types are accepted without action, and any other type only traces a message. Those
        /// empty branches are what keep set_* replies out of the unknown-type trace.
        /// </summary>
        private void API_PARSERECEIVED (  SplusExecutionContext __context__, CrestronString DATA ) 
            { 
            CrestronString TYPE;
            ushort STATUS = 0;
            TYPE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 32, this );
            
            
            __context__.SourceCodeLine = 660;
            // TYPE holds up to 32 characters, which covers the longest type name compared below.
            TYPE  .UpdateValue ( GETVALUE( __context__ , DATA, "type")  ) ; 
            __context__.SourceCodeLine = 661;
            // The status is read for every line, so the 402 check below applies to replies of any
            // type.
            STATUS = (ushort) ( GETINT( __context__ , DATA, "status") ) ; 
            __context__.SourceCodeLine = 665;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( STATUS == 402 ))  ) ) 
                {
                __context__.SourceCodeLine = 666;
                Trace( "(API_ParseReceived) Unauthorized, attempting to login.") ; 
                __context__.SourceCodeLine = 667;
                API_LOGIN (  __context__  ) ; 
                __context__.SourceCodeLine = 668;
                return ; 
                }
            
            __context__.SourceCodeLine = 671;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( TYPE == "login" ))  ) ) 
                {
                __context__.SourceCodeLine = 672;
                API_PARSE_LOGIN (  __context__ , DATA) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 673;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( TYPE == "get_outputsource1" ))  ) ) 
                    {
                    __context__.SourceCodeLine = 674;
                    API_PARSE_SOURCES (  __context__ , DATA) ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 675;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( TYPE == "get_outputvol" ))  ) ) 
                        {
                        __context__.SourceCodeLine = 676;
                        API_PARSE_VOLUME (  __context__ , DATA) ; 
                        }
                    
                    else 
                        {
                        __context__.SourceCodeLine = 677;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( TYPE == "get_muteoutput" ))  ) ) 
                            {
                            __context__.SourceCodeLine = 678;
                            API_PARSE_MUTE (  __context__ , DATA) ; 
                            }
                        
                        else 
                            {
                            __context__.SourceCodeLine = 679;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( TYPE == "get_powerstatus" ))  ) ) 
                                {
                                __context__.SourceCodeLine = 680;
                                API_PARSE_POWER (  __context__ , DATA) ; 
                                }
                            
                            else 
                                {
                                __context__.SourceCodeLine = 681;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( TYPE == "set_muteoutput" ))  ) ) 
                                    {
                                    }
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 683;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( TYPE == "set_outputsource1" ))  ) ) 
                                        {
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 685;
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( TYPE == "set_outputvol" ))  ) ) 
                                            {
                                            }
                                        
                                        else 
                                            { 
                                            __context__.SourceCodeLine = 688;
                                            Trace( "(API_ParseReceived) Unknown Type!\r\n") ; 
                                            } 
                                        
                                        }
                                    
                                    }
                                
                                }
                            
                            }
                        
                        }
                    
                    }
                
                }
            
            
            }
            
        /// <summary>
        /// Each signal and socket handler has the same shape. SplusThreadStartCode sets up the
        /// execution context for the event, any exception goes to ObjectCatchHandler, and
        /// ObjectFinallyHandler runs in every case to finish the event. An exception inside one
        /// handler therefore does not propagate out of it.
        /// </summary>
        object POWER_ON_OnPush_0 ( Object __EventInfo__ )
        {
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 699;
                Trace( "(POWER_ON)\r\n") ; 
                __context__.SourceCodeLine = 701;
                API_SETPOWER (  __context__ , "1") ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    /// <summary>
    /// Sends power off as value "0"; like every command, it is dropped if the socket is not
    /// connected.
    /// </summary>
    object POWER_OFF_OnPush_1 ( Object __EventInfo__ )
    {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 707;
            Trace( "(POWER_OFF)\r\n") ; 
            __context__.SourceCodeLine = 709;
            API_SETPOWER (  __context__ , "0") ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( __SignalEventArg__ ); }
        return this;
        
    }
    
/// <summary>
/// GetLastModifiedArrayIndex gives the one-based position of the pressed input within
/// OUTPUT_VOLUME_UP. IDX 1 to 16 therefore becomes device output 0 to 15.
/// </summary>
object OUTPUT_VOLUME_UP_OnPush_2 ( Object __EventInfo__ )
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort IDX = 0;
        
        
        __context__.SourceCodeLine = 716;
        IDX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 718;
        Trace( "(OUTPUT_VOLUME_UP) [{0:d}]\r\n", (short)( IDX )) ; 
        __context__.SourceCodeLine = 720;
        API_OUTPUTVOLUMEUP (  __context__ , (ushort)( (IDX - 1) )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The release asks for all output volumes, so OUTPUT_VOLUME reflects the step just taken. The
/// query covers every output, not only the one released.
/// </summary>
object OUTPUT_VOLUME_UP_OnRelease_3 ( Object __EventInfo__ )
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 725;
        API_GETOUTPUTVOLUME (  __context__ ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Mirrors the volume-up push, sending a vol_down step for output IDX-1.
/// </summary>
object OUTPUT_VOLUME_DOWN_OnPush_4 ( Object __EventInfo__ )
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort IDX = 0;
        
        
        __context__.SourceCodeLine = 731;
        IDX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 733;
        Trace( "(OUTPUT_VOLUME_DOWN) [{0:d}]\r\n", (short)( IDX )) ; 
        __context__.SourceCodeLine = 735;
        API_OUTPUTVOLUMEDOWN (  __context__ , (ushort)( (IDX - 1) )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Performs the same read-back of all volumes as the volume-up release.
/// </summary>
object OUTPUT_VOLUME_DOWN_OnRelease_5 ( Object __EventInfo__ )
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 740;
        API_GETOUTPUTVOLUME (  __context__ ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Toggles mute for output IDX-1 from the cached state. Repeated presses alternate between 1 and 0
/// even if no reply has arrived in between.
/// </summary>
object MUTE_OUTPUT_OnPush_6 ( Object __EventInfo__ )
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort IDX = 0;
        
        
        __context__.SourceCodeLine = 747;
        IDX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 749;
        Trace( "(MUTE_OUTPUT) [{0:d}]\r\n", (short)( IDX )) ; 
        __context__.SourceCodeLine = 751;
        API_TOGGLEOUTPUTMUTE (  __context__ , (ushort)( (IDX - 1) )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Stores the chosen output as a zero-based index and tries to route. The route goes out only if an
/// input was chosen since the last route. IDX-1 is at most 15, so it never equals the 99 marker.
/// </summary>
object SELECT_OUTPUT_OnPush_7 ( Object __EventInfo__ )
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort IDX = 0;
        
        
        __context__.SourceCodeLine = 757;
        IDX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 759;
        Trace( "(SELECT_OUTPUT) [{0:d}]\r\n", (short)( IDX )) ; 
        __context__.SourceCodeLine = 761;
        G_SELECTED_OUTPUT = (ushort) ( (IDX - 1) ) ; 
        __context__.SourceCodeLine = 763;
        API_SETOUTPUTSOURCE (  __context__ , (ushort)( G_SELECTED_OUTPUT ), (ushort)( G_SELECTED_INPUT )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Stores the chosen input one-based, matching the 1 to 16 source range API_PARSE_SOURCES accepts.
/// It then tries to route with whichever output was chosen before.
/// </summary>
object SELECT_INPUT_OnPush_8 ( Object __EventInfo__ )
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort IDX = 0;
        
        
        __context__.SourceCodeLine = 769;
        IDX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 771;
        Trace( "(SELECT_INPUT) [{0:d}]\r\n", (short)( IDX )) ; 
        __context__.SourceCodeLine = 773;
        G_SELECTED_INPUT = (ushort) ( IDX ) ; 
        __context__.SourceCodeLine = 775;
        API_SETOUTPUTSOURCE (  __context__ , (ushort)( G_SELECTED_OUTPUT ), (ushort)( G_SELECTED_INPUT )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends the new analog value of SET_OUTPUT_VOLUME[IDX] as an absolute volume for output IDX-1. The
/// value is read as a signed short, so an analog value of 65516 goes out as -20.
/// </summary>
object SET_OUTPUT_VOLUME_OnChange_9 ( Object __EventInfo__ )
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        short VOLUME = 0;
        ushort IDX = 0;
        
        
        __context__.SourceCodeLine = 782;
        IDX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 784;
        Trace( "(SET_OUTPUT_VOLUME) [{0:d}] - {1:d}\r\n", (short)( IDX ), (short)( SET_OUTPUT_VOLUME[ IDX ].UshortValue )) ; 
        __context__.SourceCodeLine = 786;
        VOLUME = (short) ( SET_OUTPUT_VOLUME[ IDX ].ShortValue ) ; 
        __context__.SourceCodeLine = 788;
        API_SETOUTPUTVOLUME (  __context__ , (ushort)( (IDX - 1) ), (short)( VOLUME )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Connect and disconnect only trace. Login and the connected check are driven by the socket status
/// handler and G_SOCKETSTATUS instead.
/// </summary>
object CLIENT_OnSocketConnect_10 ( Object __Info__ )
{
    Crestron.Logos.SplusObjects.SocketEventInfo __SocketInfo__ = (Crestron.Logos.SplusObjects.SocketEventInfo)__Info__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
        __context__.SourceCodeLine = 793;
        Trace( "(SOCKETCONNECT)\r\n") ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SocketInfo__ ); }
    return this;
    
}

object CLIENT_OnSocketDisconnect_11 ( Object __Info__ )
{
    Crestron.Logos.SplusObjects.SocketEventInfo __SocketInfo__ = (Crestron.Logos.SplusObjects.SocketEventInfo)__Info__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
        __context__.SourceCodeLine = 798;
        Trace( "(SOCKETDISCONNECT)\r\n") ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SocketInfo__ ); }
    return this;
    
}

/// <summary>
/// Takes every complete, line-feed-terminated message out of the receive buffer and parses each one
/// in arrival order. A message whose line feed has not arrived yet stays in SocketRxBuf until a
/// later receive event completes it. Messages split across TCP reads are reassembled this way.
/// </summary>
object CLIENT_OnSocketReceive_12 ( Object __Info__ )
{
    Crestron.Logos.SplusObjects.SocketEventInfo __SocketInfo__ = (Crestron.Logos.SplusObjects.SocketEventInfo)__Info__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
        CrestronString RCVDATA;
        RCVDATA  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 10240, this );
        
        
        __context__.SourceCodeLine = 805;
        // Find returns a nonzero position while any line feed is buffered, and TestForTrue treats
        // that as true.
        while ( Functions.TestForTrue  ( ( Functions.Find( "\n" , CLIENT .SocketRxBuf ) )  ) ) 
            { 
            __context__.SourceCodeLine = 807;
            // Remove returns the text through and including the line feed and deletes it from the
            // buffer, so the loop ends once no full line remains.
            RCVDATA  .UpdateValue ( Functions.Remove ( "\n" , CLIENT .SocketRxBuf )  ) ; 
            __context__.SourceCodeLine = 809;
            Trace( "(SOCKETRECEIVE): Data Received: {0}\r\n", RCVDATA ) ; 
            __context__.SourceCodeLine = 811;
            API_PARSERECEIVED (  __context__ , RCVDATA) ; 
            __context__.SourceCodeLine = 805;
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SocketInfo__ ); }
    return this;
    
}

/// <summary>
/// Keeps G_SOCKETSTATUS in step with the client and logs in on each change to status 2. Every new
/// connection, including a reconnection after a break, therefore sends the credentials again.
/// Repeated reports of the same status do nothing beyond the trace.
/// </summary>
object CLIENT_OnSocketStatus_13 ( Object __Info__ )
{
    Crestron.Logos.SplusObjects.SocketEventInfo __SocketInfo__ = (Crestron.Logos.SplusObjects.SocketEventInfo)__Info__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
        ushort CSTATUS = 0;
        
        
        __context__.SourceCodeLine = 818;
        CSTATUS = (ushort) ( __SocketInfo__.SocketStatus ) ; 
        __context__.SourceCodeLine = 820;
        Trace( "(SOCKETSTATUS): Status: {0}\r\n", GETSOCKETERROR( __context__ , (ushort)( CSTATUS ) )) ; 
        __context__.SourceCodeLine = 822;
        // Comparing before storing means a login is sent once per transition into Connected, not
        // on every status event.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( CSTATUS != G_SOCKETSTATUS ))  ) ) 
            { 
            __context__.SourceCodeLine = 823;
            G_SOCKETSTATUS = (short) ( CSTATUS ) ; 
            __context__.SourceCodeLine = 825;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( G_SOCKETSTATUS == 2 ))  ) ) 
                {
                __context__.SourceCodeLine = 826;
                API_LOGIN (  __context__  ) ; 
                }
            
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SocketInfo__ ); }
    return this;
    
}

/// <summary>
/// Both selections start at 99, the not-chosen marker API_SETOUTPUTSOURCE checks, so the first
/// route needs one press of each kind. The socket is opened only after
/// WaitForInitializationComplete returns, so the client connects to IP_ADDRESS on port 8080 only
/// once start-up is finished.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
        try
        {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        
        __context__.SourceCodeLine = 842;
        G_SELECTED_OUTPUT = (ushort) ( 99 ) ; 
        __context__.SourceCodeLine = 843;
        G_SELECTED_INPUT = (ushort) ( 99 ) ; 
        __context__.SourceCodeLine = 845;
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 852;
        // The connect result is stored in G_CONNECTIONSTATUS. Progress from here on is reported
        // through the socket status handler.
        G_CONNECTIONSTATUS = (short) ( Functions.SocketConnectClient( CLIENT , IP_ADDRESS , (ushort)( 8080 ) , (ushort)( 1 )) ) ; 
        
        
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
    return __obj__;
    }
    
/// <summary>
/// Creates every signal, parameter and the TCP client, registers them by join number, and then
/// attaches the handlers. Arrays are one-based: slot i+1 gets join base+i, so each 16-wide block
/// occupies base to base+15.
/// </summary>
public override void LogosSplusInitialize()
{
    SocketInfo __socket = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = __socket.ResolveHostName;
    _SplusNVRAM = new SplusNVRAM( this );
    
    // 17 slots give indices 0 to 16; the mute code uses zero-based device indices directly.
    G_OUTPUT_MUTE  = new ushort[ 17 ];
    // The 10240-character receive buffer matches the size of RCVDATA in the receive handler.
    CLIENT = new SplusTcpClient ( 10240, this );
    POWER_ON = new Crestron.Logos.SplusObjects.DigitalInput( POWER_ON__DigitalInput__, this );
    m_DigitalInputList.Add( POWER_ON__DigitalInput__, POWER_ON );
    
    POWER_OFF = new Crestron.Logos.SplusObjects.DigitalInput( POWER_OFF__DigitalInput__, this );
    m_DigitalInputList.Add( POWER_OFF__DigitalInput__, POWER_OFF );
    
    // SELECT_OUTPUT uses digital joins 2 to 17, directly after POWER_ON at 0 and POWER_OFF at 1.
    SELECT_OUTPUT = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
    {
        SELECT_OUTPUT[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( SELECT_OUTPUT__DigitalInput__ + i, SELECT_OUTPUT__DigitalInput__, this );
        m_DigitalInputList.Add( SELECT_OUTPUT__DigitalInput__ + i, SELECT_OUTPUT[i+1] );
    }
    
    SELECT_INPUT = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
    {
        SELECT_INPUT[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( SELECT_INPUT__DigitalInput__ + i, SELECT_INPUT__DigitalInput__, this );
        m_DigitalInputList.Add( SELECT_INPUT__DigitalInput__ + i, SELECT_INPUT[i+1] );
    }
    
    OUTPUT_VOLUME_UP = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
    {
        OUTPUT_VOLUME_UP[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( OUTPUT_VOLUME_UP__DigitalInput__ + i, OUTPUT_VOLUME_UP__DigitalInput__, this );
        m_DigitalInputList.Add( OUTPUT_VOLUME_UP__DigitalInput__ + i, OUTPUT_VOLUME_UP[i+1] );
    }
    
    OUTPUT_VOLUME_DOWN = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
    {
        OUTPUT_VOLUME_DOWN[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( OUTPUT_VOLUME_DOWN__DigitalInput__ + i, OUTPUT_VOLUME_DOWN__DigitalInput__, this );
        m_DigitalInputList.Add( OUTPUT_VOLUME_DOWN__DigitalInput__ + i, OUTPUT_VOLUME_DOWN[i+1] );
    }
    
    MUTE_OUTPUT = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
    {
        MUTE_OUTPUT[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( MUTE_OUTPUT__DigitalInput__ + i, MUTE_OUTPUT__DigitalInput__, this );
        m_DigitalInputList.Add( MUTE_OUTPUT__DigitalInput__ + i, MUTE_OUTPUT[i+1] );
    }
    
    // Outputs number their joins separately from inputs, so POWER_STATE starts at digital output 0
    // and OUTPUT_SOURCE at analog output 0.
    POWER_STATE = new Crestron.Logos.SplusObjects.DigitalOutput( POWER_STATE__DigitalOutput__, this );
    m_DigitalOutputList.Add( POWER_STATE__DigitalOutput__, POWER_STATE );
    
    SET_OUTPUT_VOLUME = new InOutArray<AnalogInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
    {
        SET_OUTPUT_VOLUME[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( SET_OUTPUT_VOLUME__AnalogSerialInput__ + i, SET_OUTPUT_VOLUME__AnalogSerialInput__, this );
        m_AnalogInputList.Add( SET_OUTPUT_VOLUME__AnalogSerialInput__ + i, SET_OUTPUT_VOLUME[i+1] );
    }
    
    OUTPUT_SOURCE = new InOutArray<AnalogOutput>( 16, this );
    for( uint i = 0; i < 16; i++ )
    {
        OUTPUT_SOURCE[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( OUTPUT_SOURCE__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( OUTPUT_SOURCE__AnalogSerialOutput__ + i, OUTPUT_SOURCE[i+1] );
    }
    
    OUTPUT_VOLUME = new InOutArray<AnalogOutput>( 16, this );
    for( uint i = 0; i < 16; i++ )
    {
        OUTPUT_VOLUME[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( OUTPUT_VOLUME__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( OUTPUT_VOLUME__AnalogSerialOutput__ + i, OUTPUT_VOLUME[i+1] );
    }
    
    IP_ADDRESS = new Crestron.Logos.SplusObjects.StringParameter( IP_ADDRESS__Parameter__, this );
    m_ParameterList.Add( IP_ADDRESS__Parameter__, IP_ADDRESS );
    
    USERNAME = new Crestron.Logos.SplusObjects.StringParameter( USERNAME__Parameter__, this );
    m_ParameterList.Add( USERNAME__Parameter__, USERNAME );
    
    PASSWORD = new Crestron.Logos.SplusObjects.StringParameter( PASSWORD__Parameter__, this );
    m_ParameterList.Add( PASSWORD__Parameter__, PASSWORD );
    
    
    // Handlers are attached only after all signals exist. Every element of an array shares one
    // handler, which finds its slot with GetLastModifiedArrayIndex.
    POWER_ON.OnDigitalPush.Add( new InputChangeHandlerWrapper( POWER_ON_OnPush_0, false ) );
    POWER_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( POWER_OFF_OnPush_1, false ) );
    for( uint i = 0; i < 16; i++ )
        OUTPUT_VOLUME_UP[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( OUTPUT_VOLUME_UP_OnPush_2, false ) );
        
    for( uint i = 0; i < 16; i++ )
        OUTPUT_VOLUME_UP[i+1].OnDigitalRelease.Add( new InputChangeHandlerWrapper( OUTPUT_VOLUME_UP_OnRelease_3, false ) );
        
    for( uint i = 0; i < 16; i++ )
        OUTPUT_VOLUME_DOWN[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( OUTPUT_VOLUME_DOWN_OnPush_4, false ) );
        
    for( uint i = 0; i < 16; i++ )
        OUTPUT_VOLUME_DOWN[i+1].OnDigitalRelease.Add( new InputChangeHandlerWrapper( OUTPUT_VOLUME_DOWN_OnRelease_5, false ) );
        
    for( uint i = 0; i < 16; i++ )
        MUTE_OUTPUT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTE_OUTPUT_OnPush_6, false ) );
        
    for( uint i = 0; i < 16; i++ )
        SELECT_OUTPUT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECT_OUTPUT_OnPush_7, false ) );
        
    for( uint i = 0; i < 16; i++ )
        SELECT_INPUT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECT_INPUT_OnPush_8, false ) );
        
    for( uint i = 0; i < 16; i++ )
        SET_OUTPUT_VOLUME[i+1].OnAnalogChange.Add( new InputChangeHandlerWrapper( SET_OUTPUT_VOLUME_OnChange_9, false ) );
        
    // Status events drive the login and receive events drive parsing; connect and disconnect only
    // log.
    CLIENT.OnSocketConnect.Add( new SocketHandlerWrapper( CLIENT_OnSocketConnect_10, false ) );
    CLIENT.OnSocketDisconnect.Add( new SocketHandlerWrapper( CLIENT_OnSocketDisconnect_11, false ) );
    CLIENT.OnSocketReceive.Add( new SocketHandlerWrapper( CLIENT_OnSocketReceive_12, false ) );
    CLIENT.OnSocketStatus.Add( new SocketHandlerWrapper( CLIENT_OnSocketStatus_13, false ) );
    
    // SplusNVRAM declares no fields of its own, so the registered structure has no members.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
}

public override void LogosSimplSharpInitialize()
{
    
    
}

public UserModuleClass_EPISODE_EA_RSP_V1_2 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}


/// <summary>
/// Digital input join bases. Each array block spans 16 joins, so 2+16 gives SELECT_INPUT's 18,
/// 18+16 gives OUTPUT_VOLUME_UP's 34, and so on up to MUTE_OUTPUT at 66 to 81.
/// </summary>
const uint POWER_ON__DigitalInput__ = 0;
const uint POWER_OFF__DigitalInput__ = 1;
const uint SELECT_OUTPUT__DigitalInput__ = 2;
const uint SELECT_INPUT__DigitalInput__ = 18;
const uint OUTPUT_VOLUME_UP__DigitalInput__ = 34;
const uint OUTPUT_VOLUME_DOWN__DigitalInput__ = 50;
const uint MUTE_OUTPUT__DigitalInput__ = 66;
/// <summary>
/// The SET_OUTPUT_VOLUME analog input block takes joins 0 to 15.
/// </summary>
const uint SET_OUTPUT_VOLUME__AnalogSerialInput__ = 0;
const uint POWER_STATE__DigitalOutput__ = 0;
/// <summary>
/// OUTPUT_SOURCE takes analog output joins 0 to 15, and OUTPUT_VOLUME takes 16 to 31.
/// </summary>
const uint OUTPUT_SOURCE__AnalogSerialOutput__ = 0;
const uint OUTPUT_VOLUME__AnalogSerialOutput__ = 16;
const uint IP_ADDRESS__Parameter__ = 10;
const uint USERNAME__Parameter__ = 11;
const uint PASSWORD__Parameter__ = 12;

/// <summary>
/// Declares no fields of its own.
/// </summary>
[SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    
    
}

SplusNVRAM _SplusNVRAM = null;

/// <summary>
/// Thin wrapper over CEvent that reports each boolean result as 1 or 0, for callers that work with
/// integers.
/// </summary>
public class __CEvent__ : CEvent
{
    public __CEvent__() : base() {}
    public void Close() { base.Close(); }
    
    public int Reset() { return base.Reset() ? 1 : 0; }
    
    public int Set() { return base.Set() ? 1 : 0; }
    public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
}
/// <summary>
/// Uses the same 1-or-0 convention for CMutex: WaitForMutex returns 1 when the base WaitForMutex
/// returns true.
/// </summary>
public class __CMutex__ : CMutex
{
    public __CMutex__() : base() {}
    public void Close() { base.Close(); }
    
    public void ReleaseMutex() { base.ReleaseMutex(); }
    
    public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
}
/// <summary>
/// Returns 1 for a null reference and 0 otherwise.
/// </summary>
public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }

DigitalInput POWER_ON;
DigitalInput POWER_OFF;
InOutArray<DigitalInput> SELECT_OUTPUT;
InOutArray<DigitalInput> SELECT_INPUT;
InOutArray<DigitalInput> OUTPUT_VOLUME_UP;
InOutArray<DigitalInput> OUTPUT_VOLUME_DOWN;
InOutArray<DigitalInput> MUTE_OUTPUT;
InOutArray<AnalogInput> SET_OUTPUT_VOLUME;
DigitalOutput POWER_STATE;
InOutArray<AnalogOutput> OUTPUT_SOURCE;
InOutArray<AnalogOutput> OUTPUT_VOLUME;
/// <summary>
/// TCP client that carries all commands and replies. The receive handler drains its SocketRxBuf
/// line by line.
/// </summary>
SplusTcpClient CLIENT;
StringParameter IP_ADDRESS;
StringParameter USERNAME;
StringParameter PASSWORD;
/// <summary>
/// Zero-based output chosen by the last SELECT_OUTPUT press, or 99 when none is pending. It is set
/// to 99 in FunctionMain and after every route.
/// </summary>
ushort G_SELECTED_OUTPUT = 0;
/// <summary>
/// One-based input chosen by the last SELECT_INPUT press, or 99 when none is pending.
/// </summary>
ushort G_SELECTED_INPUT = 0;
/// <summary>
/// Last known mute state for each zero-based output, 0 or 1. It is written by get_muteoutput
/// replies and by the toggle itself.
/// </summary>
ushort [] G_OUTPUT_MUTE;
/// <summary>
/// Holds the value returned by SocketConnectClient in FunctionMain.
/// </summary>
short G_CONNECTIONSTATUS = 0;
/// <summary>
/// Last socket status seen by the status handler. API_SEND sends only while it equals 2, Connected.
/// </summary>
short G_SOCKETSTATUS = 0;

}

}
