/*
 * Drives a networked audio device from a Crestron SIMPL+ program by exchanging JSON messages, one
 * per line, over a single TCP client connection to port 8080 of the configured IP address. Signal
 * handlers turn button presses and analog changes into commands. The MAKECMD/MAKEKVPAIR helpers
 * build each command, and API_SEND transmits it only while the last reported socket status is
 * connected. Replies reach the socket receive handler, which splits them into lines.
 * API_PARSERECEIVED routes each line to a parser for its type, and the parsers read fields with
 * small substring-scanning JSON helpers and update the feedback outputs. Login is sent when the
 * socket status changes to connected or a reply carries status 402, and a successful login queries
 * power, source, volume and mute.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_EPISODE_EA_RSP_V1_3
{
    /// <summary>
    /// The handlers below run from separate signal and socket events but read and write the same
    /// instance fields: the pending route selection, the per-output mute cache and the last socket
    /// status.
    /// </summary>
    public class UserModuleClass_EPISODE_EA_RSP_V1_3 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Digital input join numbers. The two power inputs take 0 and 1. Each 16-wide array starts
        /// at its constant, so SELECT_OUTPUT covers 2 to 17, SELECT_INPUT 18 to 33, and so on up to
        /// TOGGLE_MUTE_OUTPUT at 98 to 113. LogosSplusInitialize adds the element offset i to each
        /// base.
        /// </summary>
        const uint POWER_ON__DigitalInput__ = 0;
        const uint POWER_OFF__DigitalInput__ = 1;
        const uint SELECT_OUTPUT__DigitalInput__ = 2;
        const uint SELECT_INPUT__DigitalInput__ = 18;
        const uint OUTPUT_VOLUME_UP__DigitalInput__ = 34;
        const uint OUTPUT_VOLUME_DOWN__DigitalInput__ = 50;
        const uint MUTE_OUTPUT_ON__DigitalInput__ = 66;
        const uint MUTE_OUTPUT_OFF__DigitalInput__ = 82;
        const uint TOGGLE_MUTE_OUTPUT__DigitalInput__ = 98;
        /// <summary>
        /// Analog input joins 0 to 15 carry the requested volume for outputs 1 to 16.
        /// </summary>
        const uint SET_OUTPUT_VOLUME__AnalogSerialInput__ = 0;
        /// <summary>
        /// Digital output joins: POWER_STATE is 0, and the 16 mute feedbacks use 1 to 16.
        /// </summary>
        const uint POWER_STATE__DigitalOutput__ = 0;
        const uint OUTPUT_MUTE__DigitalOutput__ = 1;
        /// <summary>
        /// Analog output joins: source feedback uses 0 to 15, and volume feedback uses 16 to 31.
        /// </summary>
        const uint OUTPUT_SOURCE__AnalogSerialOutput__ = 0;
        const uint OUTPUT_VOLUME__AnalogSerialOutput__ = 16;
        /// <summary>
        /// Parameter slots for the device address and the login credentials. The address is read
        /// when connecting; the credentials are read each time the login message is built.
        /// </summary>
        const uint IP_ADDRESS__Parameter__ = 10;
        const uint USERNAME__Parameter__ = 11;
        const uint PASSWORD__Parameter__ = 12;
        
        DigitalInput POWER_ON;
        DigitalInput POWER_OFF;
        /// <summary>
        /// Signal arrays are indexed 1 to 16 (see the i+1 in LogosSplusInitialize). The handlers
        /// subtract 1 to get the 0-based output index that goes into the index field of commands.
        /// </summary>
        InOutArray<DigitalInput> SELECT_OUTPUT;
        InOutArray<DigitalInput> SELECT_INPUT;
        InOutArray<DigitalInput> OUTPUT_VOLUME_UP;
        InOutArray<DigitalInput> OUTPUT_VOLUME_DOWN;
        InOutArray<DigitalInput> MUTE_OUTPUT_ON;
        InOutArray<DigitalInput> MUTE_OUTPUT_OFF;
        InOutArray<DigitalInput> TOGGLE_MUTE_OUTPUT;
        /// <summary>
        /// Each element is read through ShortValue, so its level is treated as a signed 16-bit
        /// number.
        /// </summary>
        InOutArray<AnalogInput> SET_OUTPUT_VOLUME;
        DigitalOutput POWER_STATE;
        /// <summary>
        /// Mute feedback is set immediately by the mute commands and later overwritten by
        /// get_muteoutput replies.
        /// </summary>
        InOutArray<DigitalOutput> OUTPUT_MUTE;
        /// <summary>
        /// Source feedback is written only from get_outputsource1 replies, never when a route
        /// command is sent.
        /// </summary>
        InOutArray<AnalogOutput> OUTPUT_SOURCE;
        /// <summary>
        /// Volume feedback is set as soon as a level is requested, and again from get_outputvol
        /// replies, which the volume up/down release handlers ask for.
        /// </summary>
        InOutArray<AnalogOutput> OUTPUT_VOLUME;
        /// <summary>
        /// TCP connection to the device. Its receive buffer accumulates bytes until the receive
        /// handler removes complete lines.
        /// </summary>
        SplusTcpClient CLIENT;
        StringParameter IP_ADDRESS;
        StringParameter USERNAME;
        StringParameter PASSWORD;
        /// <summary>
        /// 0-based output chosen by SELECT_OUTPUT, or 99 while no output is pending. FunctionMain
        /// and every route sent by API_SETOUTPUTSOURCE set it to 99.
        /// </summary>
        ushort G_SELECTED_OUTPUT = 0;
        /// <summary>
        /// Input chosen by SELECT_INPUT, stored as the 1-based signal index, or 99 while no input
        /// is pending.
        /// </summary>
        ushort G_SELECTED_INPUT = 0;
        /// <summary>
        /// Last known mute state per output. It has 17 entries so outputs 1 to 16 index it
        /// directly, and entry 0 is not touched. The toggle reads it to decide which way to switch.
        /// </summary>
        ushort[] G_OUTPUT_MUTE;
        /// <summary>
        /// Holds the value returned by SocketConnectClient in FunctionMain.
        /// </summary>
        short G_CONNECTIONSTATUS = 0;
        /// <summary>
        /// Last socket status seen by the status handler. 2 means connected and is the only value
        /// for which API_SEND transmits.
        /// </summary>
        short G_SOCKETSTATUS = 0;
        SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// Wraps a command type and an optional body into one JSON object of up to 1024 characters.
        /// JSON is spliced in as it stands after the type pair and a comma, so it must be one or
        /// more key/value pairs without surrounding braces.
        /// </summary>
        private CrestronString MAKECMD( SplusExecutionContext __context__, CrestronString TYPE , CrestronString JSON )
        {
            CrestronString RESULT;
            RESULT  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
            
            __context__.SourceCodeLine = 151;
            // An empty body yields just the type pair; for example, get_powerstatus becomes
            // {"type":"get_powerstatus"}. Without this branch, a dangling comma would follow the
            // type.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( JSON ) < 1 ) )  ) ) 
                { 
                __context__.SourceCodeLine = 152;
                MakeString ( RESULT, "{{\"type\":\"{0}\"}}", TYPE) ; 
                }
            
            else 
                { 
                __context__.SourceCodeLine = 154;
                // Doubled braces are literal braces in the format string. For TYPE set_powerstatus
                // and JSON "value":"1", the result is {"type":"set_powerstatus","value":"1"}.
                MakeString ( RESULT, "{{\"type\":\"{0}\",{1}}}", TYPE , JSON ) ; 
                } 
            
            __context__.SourceCodeLine = 157;
            return ( RESULT ) ; 
            
        }
        
    /// <summary>
    /// Produces "KEY":VALUE with VALUE left unquoted. It is used when the value is itself JSON,
    /// such as the [{...}] arrays built by the per-output commands, or a value MAKEKVPAIR has
    /// already quoted.
    /// </summary>
    private CrestronString MAKEKVPAIRNOQUOTES( SplusExecutionContext __context__, CrestronString KEY , CrestronString VALUE )
        {
        CrestronString RESULT;
        RESULT  = new CrestronString ( CrestronStringEncoding.eEncodingASCII, 512, this );
        
        __context__.SourceCodeLine = 164;
        // The key is quoted here, and the value is copied in as it stands.
        MakeString ( RESULT, "\"{0}\":{1}", KEY , VALUE ) ; 
        __context__.SourceCodeLine = 166;
        
        return ( RESULT ) ; 
        
        }
    
    /// <summary>
    /// Builds a string pair by wrapping VALUE in double quotes as it stands, with no escaping, then
    /// joining it to the key through MAKEKVPAIRNOQUOTES. KEY username with VALUE x1 gives
    /// "username":"x1".
    /// </summary>
    private CrestronString MAKEKVPAIR( SplusExecutionContext __context__, CrestronString KEY , CrestronString VALUE )
        {
        CrestronString RESULT;
        RESULT  = new CrestronString ( CrestronStringEncoding.eEncodingASCII, 512, this );
        
        __context__.SourceCodeLine = 173;
        // RESULT now holds only the quoted value, which becomes the VALUE argument of the unquoted
        // pair builder.
        MakeString ( RESULT, "\"{0}\"", VALUE ) ; 
        __context__.SourceCodeLine = 175;
        return ( MAKEKVPAIRNOQUOTES( __context__, KEY, RESULT) ) ; 
        
        }
    
    /// <summary>
    /// Builds a numeric pair without quotes, used for the index field of per-output commands.
    /// </summary>
    private CrestronString MAKEKVPAIRINT( SplusExecutionContext __context__, CrestronString KEY , ushort VALUE )
        {
        CrestronString RESULT;
        RESULT  = new CrestronString ( CrestronStringEncoding.eEncodingASCII, 512, this );
        
        __context__.SourceCodeLine = 182;
        // The short cast prints values up to 32767 unchanged and larger ones as negatives; 65535
        // prints as -1. Outputs 0 to 15 format as-is, giving for example "index":3.
        MakeString ( RESULT, "\"{0}\":{1:d}", KEY , (short) VALUE ) ; 
        __context__.SourceCodeLine = 184;
        return ( RESULT ) ; 
        
        }
    
    /// <summary>
    /// Reads an integer field by plain substring search. It finds the first occurrence of the bare
    /// key text anywhere in DATA, drops everything through it and the following colon, and converts
    /// the characters before the next comma. For {"type":"login","status":200} and key status, TEMP
    /// goes to ":200} and then to 200}. No comma follows, so Left keeps 200 and Atoi returns 200.
    /// </summary>
    private ushort GETINT ( SplusExecutionContext __context__, CrestronString DATA , CrestronString VALUE )
        {
        ushort TEMPV = 0;
        CrestronString PREFIX;
        CrestronString TEMP;
        PREFIX  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 128, this );
        TEMP  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
        
        __context__.SourceCodeLine = 193;
        // Works on a copy because Remove deletes from the string it searches, and the same DATA is
        // read again by the other field readers for the same reply.
        SetString( DATA ,  1 , TEMP ) ; 
        __context__.SourceCodeLine = 195;
        TEMPV = (ushort) ( Functions.Find( VALUE , TEMP ) ) ; 
        __context__.SourceCodeLine = 197;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMPV == 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 198;
            // A missing key returns -1 cast to ushort, which is 65535. Callers that add 1 end up
            // at 0, which the OUTPUT < 1 checks in the parsers reject.
            return (ushort)( Functions.ToInteger( -( 1 ) ) ) ; 
            } 
        
        __context__.SourceCodeLine = 200;
        // Each Remove returns and deletes the text through its delimiter. Only the shortened TEMP
        // is used afterwards; PREFIX just receives the discarded part.
        PREFIX  .UpdateValue ( Functions.Remove ( VALUE , TEMP )  ) ; 
        __context__.SourceCodeLine = 201;
        PREFIX  .UpdateValue ( Functions.Remove ( ":" , TEMP )  ) ; 
        __context__.SourceCodeLine = 203;
        // A following comma means more fields come after this value.
        TEMPV = (ushort) ( Functions.Find( "," , TEMP ) ) ; 
        __context__.SourceCodeLine = 205;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMPV > 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 206;
            // With the comma at position TEMPV, the first TEMPV-1 characters are the number. For
            // example, 0,"value":"3"} has its comma at 2 and yields 0.
            return (ushort)( Functions.Atoi( Functions.Left( TEMP, (int)( (TEMPV - 1) ) ) )) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 208;
            // No comma means this is the last field, so only the final character is dropped (the
            // closing brace in the example above) before Atoi reads the digits.
            return (ushort)( Functions.Atoi( Functions.Left( TEMP, (int)( (Functions.Length( TEMP ) - 1) ) ) )) ; 
            }
        
        }
    
    /// <summary>
    /// Reads a quoted string field. It finds the first occurrence of the bare key, drops through it
    /// and the colon, removes the opening quote with GetC, and returns the text before the next
    /// quote. For {"type":"login","status":200} and key type, TEMP becomes "login","status":200},
    /// then login","status":200}. The quote is then at 6, and Left returns login.
    /// </summary>
    private CrestronString GETVALUE ( SplusExecutionContext __context__, CrestronString DATA , CrestronString VALUE )
        {
        ushort TEMPV = 0;
        CrestronString PREFIX;
        CrestronString TEMP;
        PREFIX  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 128, this );
        TEMP  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
        
        __context__.SourceCodeLine = 218;
        // Copied first because Remove and GetC both shorten the string they act on.
        SetString( DATA ,  1 , TEMP ) ; 
        __context__.SourceCodeLine = 220;
        TEMPV = (ushort) ( Functions.Find( VALUE , TEMP ) ) ; 
        __context__.SourceCodeLine = 222;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMPV == 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 223;
            // A missing key gives an empty string, which no dispatch type or range check accepts.
            return ( "" ) ; 
            } 
        
        __context__.SourceCodeLine = 225;
        PREFIX  .UpdateValue ( Functions.Remove ( VALUE , TEMP )  ) ; 
        __context__.SourceCodeLine = 226;
        PREFIX  .UpdateValue ( Functions.Remove ( ":" , TEMP )  ) ; 
        __context__.SourceCodeLine = 227;
        // GetC removes the first character, the opening quote of the value. The character it
        // returns is discarded, since TEMPV is reassigned on the next line.
        TEMPV = (ushort) ( Functions.GetC( TEMP ) ) ; 
        __context__.SourceCodeLine = 229;
        TEMPV = (ushort) ( Functions.Find( "\"" , TEMP ) ) ; 
        __context__.SourceCodeLine = 231;
        // Returns everything before the closing quote; for example, 3"} gives 3.
        return ( Functions.Left( TEMP, (int)( (TEMPV - 1) ) ) ) ; 
        
        }
    
    /// <summary>
    /// Extracts the raw JSON object or array that follows a key, brackets included, by pairing the
    /// opening bracket with its matching closer. The value must begin immediately after the colon
    /// with { or [. Anything else, including a missing key, returns an empty string.
    /// </summary>
    private CrestronString GETOBJECT ( SplusExecutionContext __context__, CrestronString DATA , CrestronString VALUE )
        {
        ushort TEMPV = 0;
        // OPENPOS is the last opener already paired. It starts at 1, the value's own opening
        // bracket.
        ushort OPENPOS = 1;
        CrestronString OPEN_BRACKET;
        CrestronString CLOSE_BRACKET;
        CrestronString PREFIX;
        CrestronString TEMPDATA;
        OPEN_BRACKET  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 2, this );
        CLOSE_BRACKET  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 2, this );
        PREFIX  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 128, this );
        TEMPDATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
        
        __context__.SourceCodeLine = 242;
        SetString( DATA ,  1 , TEMPDATA ) ; 
        __context__.SourceCodeLine = 244;
        TEMPV = (ushort) ( Functions.Find( VALUE , TEMPDATA ) ) ; 
        __context__.SourceCodeLine = 246;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMPV == 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 247;
            return ( "" ) ; 
            } 
        
        __context__.SourceCodeLine = 249;
        PREFIX  .UpdateValue ( Functions.Remove ( VALUE , TEMPDATA )  ) ; 
        __context__.SourceCodeLine = 250;
        PREFIX  .UpdateValue ( Functions.Remove ( ":" , TEMPDATA )  ) ; 
        __context__.SourceCodeLine = 253;
        // The single character right after the colon decides the bracket pair, so a space there
        // makes the value count as neither object nor array.
        MakeString ( OPEN_BRACKET, "{0}", Functions.Left( TEMPDATA, 1 ) ) ; 
        __context__.SourceCodeLine = 256;
        // Only this one bracket type is counted while matching. An array of objects is therefore
        // closed by balancing [ and ] alone, and its inner braces are ignored.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (OPEN_BRACKET == "{") )  ) ) 
            { 
            __context__.SourceCodeLine = 257;
            CLOSE_BRACKET  .UpdateValue ( "}"  ) ; 
            } 
        
        else 
            {
            __context__.SourceCodeLine = 258;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (OPEN_BRACKET == "[") )  ) ) 
                { 
                __context__.SourceCodeLine = 259;
                CLOSE_BRACKET  .UpdateValue ( "]"  ) ; 
                }
            
            else 
                { 
                __context__.SourceCodeLine = 261;
                return ( "" ) ; 
                }
            
            }
        
        __context__.SourceCodeLine = 267;
        // First closer candidate. The loop below moves it past closers that belong to nested
        // values.
        TEMPV = (ushort) ( Functions.Find( CLOSE_BRACKET , TEMPDATA ) ) ; 
        __context__.SourceCodeLine = 269;
        // While another opener appears after the last paired one and before the current closer,
        // that closer belongs to a nested value, so both advance. For [[1],[2]], the first ] is at
        // 4 but an opener sits at 2, so the closer moves to 8. The opener at 6 is also before 8,
        // so the closer moves to 9. No further opener exists, so the loop stops.
        while ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Find( OPEN_BRACKET , TEMPDATA , (int)( (OPENPOS + 1) ) ) != 0) )  )  && Functions.TestForTrue  ( ( Functions.BoolToInt (TEMPV > Functions.Find( OPEN_BRACKET , TEMPDATA , (int)( (OPENPOS + 1) ) )) )  ) ) )  )  ) 
            {
            __context__.SourceCodeLine = 270;
            OPENPOS = (ushort) ( Functions.Find( OPEN_BRACKET , TEMPDATA , (int)( (OPENPOS + 1) ) ) ) ; 
            __context__.SourceCodeLine = 271;
            TEMPV = (ushort) ( Functions.Find( CLOSE_BRACKET , TEMPDATA , (int)( (TEMPV + 1) ) ) ) ; 
            __context__.SourceCodeLine = 269;
            } 
        
        __context__.SourceCodeLine = 274;
        // TEMPV is the matching closer, so Left keeps the value with both brackets and drops
        // whatever followed it in the reply.
        return ( Functions.Left( TEMPDATA, (int) TEMPV ) ) ; 
        
        }
    
    /// <summary>
    /// Counts the objects in an array text such as [{...},{...}] by counting }, separators and
    /// adding one. It returns 0 for [] and 65535 (-1 as ushort) when the text does not both start
    /// with [ and end with ].
    /// </summary>
    private ushort GETARRAYCOUNT ( SplusExecutionContext __context__, CrestronString ARRAY )
        {
        ushort TEMPV = 0;
        ushort RESULT = 0;
        
        __context__.SourceCodeLine = 285;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Left( ARRAY, (int)( 1 ) ) != "[") )  ) ) 
            { 
            __context__.SourceCodeLine = 286;
            return (ushort)( Functions.ToInteger( -( 1 ) ) ) ; 
            } 
        
        __context__.SourceCodeLine = 287;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Right( ARRAY, (int)( 1 ) ) != "]") )  ) ) 
            { 
            __context__.SourceCodeLine = 288;
            return (ushort)( Functions.ToInteger( -( 1 ) ) ) ; 
            } 
        
        __context__.SourceCodeLine = 291;
        // Only the two-character sequence }, separates items. An array of plain numbers such as
        // [1,2] has none and counts as a single item.
        TEMPV = (ushort) ( Functions.Find( "}," , ARRAY ) ) ; 
        __context__.SourceCodeLine = 293;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMPV == 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 294;
            // With no separator, [] has length 2 and counts 0, and anything longer counts 1.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( ARRAY ) > 2 ))  ) ) 
                { 
                __context__.SourceCodeLine = 295;
                return (ushort)( 1) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 297;
                return (ushort)( 0) ; 
                } 
            
            } 
        
        __context__.SourceCodeLine = 300;
        // Each pass counts one separator and searches again from two characters past its start,
        // just after the comma. For [{"index":0,"value":"3"},{"index":1,"value":"5"}], the }, at
        // 24 is counted and the next search from 26 finds none.
        while ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMPV != 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 301;
            RESULT = (ushort)( (RESULT + 1) ) ; 
            __context__.SourceCodeLine = 302;
            TEMPV = (ushort) ( Functions.Find( "}," , ARRAY , (int)( (TEMPV + 2) ) ) ) ; 
            __context__.SourceCodeLine = 300;
            } 
        
        __context__.SourceCodeLine = 305;
        // The last item has no trailing separator, so it is added here; the example above gives 2.
        RESULT = (ushort)( (RESULT + 1) ) ; 
        __context__.SourceCodeLine = 307;
        return (ushort)( RESULT) ; 
        
        }
    
    /// <summary>
    /// Returns the 1-based INDEX-th object of an array text, braces included, by walking from
    /// separator to separator. An INDEX beyond GETARRAYCOUNT gives an empty string. The parsers
    /// call it with 1 through COUNT.
    /// </summary>
    private CrestronString GETARRAYITEM ( SplusExecutionContext __context__, CrestronString ARRAY , ushort INDEX )
        {
        ushort TEMPV = 0;
        ushort C = 0;
        ushort TC = 0;
        
        __context__.SourceCodeLine = 317;
        // GETARRAYCOUNT scans the whole array again on every call.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (INDEX > GETARRAYCOUNT( __context__, ARRAY )) )  ) ) 
            { 
            __context__.SourceCodeLine = 318;
            return ( "" ) ; 
            } 
        
        __context__.SourceCodeLine = 320;
        TEMPV = (ushort) ( Functions.Find( "}," , ARRAY ) ) ; 
        __context__.SourceCodeLine = 323;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMPV == 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 324;
            // For a single item, the outer [ and ] are stripped by taking Length-2 characters
            // starting at position 2.
            return ( Functions.Mid( ARRAY, (int)( 2 ), (int)( (Functions.Length( ARRAY ) - 2) ) ) ) ; 
            } 
        
        __context__.SourceCodeLine = 328;
        // C counts the items stepped over so far. TC is where the current item starts, and
        // position 2 is just after the opening [.
        C = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 329;
        TC = (ushort) ( 2 ) ; 
        __context__.SourceCodeLine = 331;
        // Each step moves TC past the current }, to the next item's { and finds that item's
        // separator. TEMPV becomes 0 once the last item is reached.
        while ( Functions.TestForTrue  ( ( Functions.BoolToInt (C < INDEX) )  ) ) 
            {
            __context__.SourceCodeLine = 332;
            TC = (ushort) ( (TEMPV + 2) ) ; 
            __context__.SourceCodeLine = 333;
            C = (ushort) ( (C + 1) ) ; 
            __context__.SourceCodeLine = 334;
            TEMPV = (ushort) ( Functions.Find( "}," , ARRAY , (int)( TC ) ) ) ; 
            __context__.SourceCodeLine = 331;
            } 
        
        __context__.SourceCodeLine = 338;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMPV == 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 339;
            // The last item ends in a lone }, searched from the item's start.
            TEMPV = (ushort) ( Functions.Find( "}" , ARRAY , (int)( TC ) ) ) ; 
            }
        
        __context__.SourceCodeLine = 342;
        // The length runs from TC through the closing brace. For
        // [{"index":0,"value":"3"},{"index":1,"value":"5"}], item 1 is Mid(2, 24-2+1=23). Item 2
        // starts at 26 and ends at the } at 48, giving Mid(26, 23).
        return ( Functions.Mid( ARRAY, (int)( TC ), (int)( (TEMPV - TC + 1) ) ) ) ; 
        
        }
    
    /// <summary>
    /// Turns a socket status code into text, used only in trace output. Codes 0 to 8 have names,
    /// and anything else reads Unknown error. Code 2 is the Connected state that API_SEND and the
    /// status handler test for.
    /// </summary>
    private CrestronString GETSOCKETERROR ( SplusExecutionContext __context__, ushort ERROR )
        {
        
        __context__.SourceCodeLine = 347;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ERROR == 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 348;
            return ( "Not Connected" ) ; 
            } 
        
        __context__.SourceCodeLine = 350;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ERROR == 1) )  ) ) 
            { 
            __context__.SourceCodeLine = 351;
            return ( "Waiting for Connection" ) ; 
            } 
        
        __context__.SourceCodeLine = 353;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ERROR == 2) )  ) ) 
            { 
            __context__.SourceCodeLine = 354;
            return ( "Connected" ) ; 
            } 
        
        __context__.SourceCodeLine = 356;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ERROR == 3) )  ) ) 
            { 
            __context__.SourceCodeLine = 357;
            return ( "Connection Failed" ) ; 
            } 
        
        __context__.SourceCodeLine = 359;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ERROR == 4) )  ) ) 
            { 
            __context__.SourceCodeLine = 360;
            return ( "Connection Broken Remotely" ) ; 
            } 
        
        __context__.SourceCodeLine = 362;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ERROR == 5) )  ) ) 
            { 
            __context__.SourceCodeLine = 363;
            return ( "Connection Broken Locally" ) ; 
            } 
        
        __context__.SourceCodeLine = 365;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ERROR == 6) )  ) ) 
            { 
            __context__.SourceCodeLine = 366;
            return ( "Performing DNS Lookup" ) ; 
            } 
        
        __context__.SourceCodeLine = 368;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ERROR == 7) )  ) ) 
            { 
            __context__.SourceCodeLine = 369;
            return ( "DNS Lookup Failed" ) ; 
            } 
        
        __context__.SourceCodeLine = 371;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ERROR == 8) )  ) ) 
            { 
            __context__.SourceCodeLine = 372;
            return ( "DNS Name Resolved" ) ; 
            } 
        
        __context__.SourceCodeLine = 374;
        return ( "Unknown error" ) ; 
        
        }
    
    /// <summary>
    /// Sends one command line to the device. Commands are dropped without notice unless the last
    /// reported socket status is 2, so anything issued before the connection is up, or after
    /// another status arrives, is lost rather than queued.
    /// </summary>
    private void API_SEND ( SplusExecutionContext __context__, CrestronString CMD )
        {
        short RESULT = 0;
        CrestronString TEMP;
        TEMP  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 512, this );
        
        
        __context__.SourceCodeLine = 386;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( !(G_SOCKETSTATUS == 2) ))  ) ) 
            { 
            __context__.SourceCodeLine = 387;
            return ; 
            } 
        
        __context__.SourceCodeLine = 390;
        // A line feed (character 10) ends each command. The receive handler splits the device's
        // replies on the same character.
        MakeString ( TEMP, "{0}{1}", CMD , Functions.Chr( 10 ) ) ; 
        __context__.SourceCodeLine = 391;
        // A negative SocketSend result is only traced as an error; the command is not resent.
        RESULT = (short) ( Functions.SocketSend( CLIENT , TEMP ) ) ; 
        __context__.SourceCodeLine = 393;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (RESULT >= 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 394;
            // A command containing the password key is traced only as login, so the username and
            // password do not appear in the trace.
            if ( Functions.Find( "\"password\"" , CMD ) > 0 )
                Trace( "(API_Send) Sent[login]\r\n" ) ; 
            else
                Trace( "(API_Send) Sent[{0}]\r\n", CMD ) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 396;
            Trace( "[ERROR] (API_Send) Unable to communicate with device!\r\n") ; 
            }
        
        
        }
    
    /// <summary>
    /// STATE is sent as a quoted string: "1" from POWER_ON or "0" from POWER_OFF, giving
    /// {"type":"set_powerstatus","value":"1"}. POWER_STATE is not changed here; only
    /// get_powerstatus replies update it.
    /// </summary>
    private void API_SETPOWER ( SplusExecutionContext __context__, CrestronString STATE )
        {
        
        __context__.SourceCodeLine = 402;
        API_SEND (  __context__ , MAKECMD( __context__ , "set_powerstatus" , MAKEKVPAIR( __context__ , "value" , STATE ) )) ; 
        
        }
    
    /// <summary>
    /// Sends the credentials as two quoted pairs in one message,
    /// {"type":"login","username":"...","password":"..."}. It is called on each change of socket
    /// status to connected and on any reply with status 402. API_PARSE_LOGIN handles the reply.
    /// </summary>
    private void API_LOGIN ( SplusExecutionContext __context__ )
        {
        CrestronString DATA;
        DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        
        
        __context__.SourceCodeLine = 410;
        MakeString ( DATA, "{0},{1}", MAKEKVPAIR( __context__ , "username" , USERNAME ) , MAKEKVPAIR( __context__ , "password" , PASSWORD ) ) ; 
        __context__.SourceCodeLine = 412;
        API_SEND (  __context__ , MAKECMD( __context__ , "login" , DATA )) ; 
        
        }
    
    /// <summary>
    /// Requests the power state. The reply has type get_powerstatus and goes to API_PARSE_POWER.
    /// </summary>
    private void API_GETPOWER ( SplusExecutionContext __context__ )
        {
        
        __context__.SourceCodeLine = 417;
        API_SEND (  __context__ , MAKECMD( __context__ , "get_powerstatus" , "" )) ; 
        
        }
    
    /// <summary>
    /// Requests source routing. API_PARSE_SOURCES handles the array of index/value objects in the
    /// reply.
    /// </summary>
    private void API_GETOUTPUTSOURCE ( SplusExecutionContext __context__ )
        {
        
        __context__.SourceCodeLine = 423;
        API_SEND (  __context__ , MAKECMD( __context__ , "get_outputsource1" , "" )) ; 
        
        }
    
    /// <summary>
    /// Requests output volumes, which API_PARSE_VOLUME applies. It is also sent on each volume
    /// up/down release to refresh the feedback.
    /// </summary>
    private void API_GETOUTPUTVOLUME ( SplusExecutionContext __context__ )
        {
        
        __context__.SourceCodeLine = 428;
        API_SEND (  __context__ , MAKECMD( __context__ , "get_outputvol" , "" )) ; 
        
        }
    
    /// <summary>
    /// Requests output mute states. API_PARSE_MUTE applies the reply and refreshes the mute cache.
    /// </summary>
    private void API_GETMUTEOUTPUT ( SplusExecutionContext __context__ )
        {
        
        __context__.SourceCodeLine = 433;
        API_SEND (  __context__ , MAKECMD( __context__ , "get_muteoutput" , "" )) ; 
        
        }
    
    /// <summary>
    /// Routes INPUT to the 0-based OUTPUT once both halves of the selection are known.
    /// SELECT_OUTPUT and SELECT_INPUT each store their half and then call this. One press from each
    /// group, in either order, sends a route, and a second press in the same group only replaces
    /// the pending half.
    /// </summary>
    private void API_SETOUTPUTSOURCE ( SplusExecutionContext __context__, ushort OUTPUT , ushort INPUT )
        {
        CrestronString DATA;
        DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        
        
        __context__.SourceCodeLine = 440;
        // 99 marks a half not chosen yet. Returning here keeps the other half pending.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue  ( ( Functions.BoolToInt (OUTPUT == 99) )  ) || Functions.TestForTrue  ( ( Functions.BoolToInt (INPUT == 99) )  ) ) ))  ) 
            { 
            __context__.SourceCodeLine = 441;
            return ; 
            } 
        
        __context__.SourceCodeLine = 443;
        Trace( "(API_SetOutputSource) Output[{0:d}] Input[{1:d}]\r\n", (short)OUTPUT, (short)INPUT) ; 
        __context__.SourceCodeLine = 445;
        // The index is a bare 0-based number, and the input is a 1-based number sent as a string.
        // Output 0 with input 3 gives [{"index":0,"value":"3"}], sent as
        // {"type":"set_outputsource1","value":[{"index":0,"value":"3"}]}.
        MakeString ( DATA, "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index" , (ushort)( OUTPUT ) ) , MAKEKVPAIR( __context__ , "value" , Functions.ItoA( (int)( INPUT ) ) ) ) ; 
        __context__.SourceCodeLine = 448;
        // Both halves are cleared before sending, so the next route needs a fresh output press and
        // a fresh input press.
        G_SELECTED_INPUT = (ushort) ( 99 ) ; 
        __context__.SourceCodeLine = 449;
        G_SELECTED_OUTPUT = (ushort) ( 99 ) ; 
        __context__.SourceCodeLine = 451;
        API_SEND (  __context__ , MAKECMD( __context__ , "set_outputsource1" , MAKEKVPAIRNOQUOTES( __context__ , "value" , DATA ) )) ; 
        
        }
    /// <summary>
    /// Sends an absolute level for one 0-based output and echoes it to OUTPUT_VOLUME at once,
    /// before any reply.
    /// </summary>
    private void API_SETOUTPUTVOLUME ( SplusExecutionContext __context__, ushort OUTPUT , short LEVEL )
        {
        CrestronString DATA;
        CrestronString LVL;
        DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        LVL  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 16, this );
        
        
        __context__.SourceCodeLine = 459;
        // OUTPUT + 1 turns the 0-based index back into the 1-based signal index. A negative LEVEL
        // is stored as its ushort bit pattern, so -10 becomes 65526.
        OUTPUT_VOLUME [ OUTPUT + 1 ]  .Value = (ushort) ( LEVEL ) ; 
        __context__.SourceCodeLine = 461;
        // The level is sent as a signed decimal string. SET_OUTPUT_VOLUME[2] at 40 produces
        // {"type":"set_outputvol","value":[{"index":1,"value":"40"}]}.
        MakeString ( LVL, "{0:d}", (short) LEVEL ) ; 
        __context__.SourceCodeLine = 463;
        MakeString ( DATA, "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index" , (ushort)( OUTPUT ) ) , MAKEKVPAIR( __context__ , "value" , LVL ) ) ; 
        __context__.SourceCodeLine = 465;
        API_SEND (  __context__ , MAKECMD( __context__ , "set_outputvol" , MAKEKVPAIRNOQUOTES( __context__ , "value" , DATA ) )) ; 
        
        }
    
    /// <summary>
    /// Sends one vol_up step through set_outputvolsign for a 0-based output. Nothing here repeats
    /// while the input stays high, and the release handler then reads the resulting level back.
    /// </summary>
    private void API_OUTPUTVOLUMEUP ( SplusExecutionContext __context__, ushort OUTPUT )
        {
        CrestronString DATA;
        DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        
        
        __context__.SourceCodeLine = 471;
        MakeString ( DATA, "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index" , (ushort)( OUTPUT ) ) , MAKEKVPAIR( __context__ , "value" , "vol_up" ) ) ; 
        __context__.SourceCodeLine = 473;
        API_SEND (  __context__ , MAKECMD( __context__ , "set_outputvolsign" , MAKEKVPAIRNOQUOTES( __context__ , "value" , DATA ) )) ; 
        
        }
    
    /// <summary>
    /// Same as the up command but with vol_down; the feedback is likewise refreshed on release.
    /// </summary>
    private void API_OUTPUTVOLUMEDOWN ( SplusExecutionContext __context__, ushort OUTPUT )
        {
        CrestronString DATA;
        DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        
        
        __context__.SourceCodeLine = 479;
        MakeString ( DATA, "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index" , (ushort)( OUTPUT ) ) , MAKEKVPAIR( __context__ , "value" , "vol_down" ) ) ; 
        __context__.SourceCodeLine = 481;
        API_SEND (  __context__ , MAKECMD( __context__ , "set_outputvolsign" , MAKEKVPAIRNOQUOTES( __context__ , "value" , DATA ) )) ; 
        
        }
    
    /// <summary>
    /// Flips the cached mute state of a 0-based output and sends the new state, updating the cache
    /// and feedback before the device answers. The direction comes only from G_OUTPUT_MUTE, so it
    /// follows the last get_muteoutput reply or local mute command.
    /// </summary>
    private void API_TOGGLEOUTPUTMUTE ( SplusExecutionContext __context__, ushort OUTPUT )
        {
        CrestronString DATA;
        CrestronString VAL;
        DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        VAL  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 2, this );
        
        
        __context__.SourceCodeLine = 490;
        // Cache index OUTPUT + 1 matches the 1-based signal numbering, so output 0 uses entry 1.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (G_OUTPUT_MUTE[ OUTPUT + 1 ] == 0) )  ) ) 
            { 
            __context__.SourceCodeLine = 491;
            VAL  .UpdateValue ( "1"  ) ; 
            __context__.SourceCodeLine = 492;
            G_OUTPUT_MUTE [ OUTPUT + 1 ]  = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 493;
            OUTPUT_MUTE [ OUTPUT + 1 ]  .Value = (ushort) ( 1 ) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 495;
            VAL  .UpdateValue ( "0"  ) ; 
            __context__.SourceCodeLine = 496;
            G_OUTPUT_MUTE [ OUTPUT + 1 ]  = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 497;
            OUTPUT_MUTE [ OUTPUT + 1 ]  .Value = (ushort) ( 0 ) ; 
            }
        
        __context__.SourceCodeLine = 500;
        // The mute state is sent as a quoted 0 or 1. Muting output 2 gives
        // {"type":"set_muteoutput","value":[{"index":2,"value":"1"}]}.
        MakeString ( DATA, "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index" , (ushort)( OUTPUT ) ) , MAKEKVPAIR( __context__ , "value" , VAL ) ) ; 
        __context__.SourceCodeLine = 502;
        API_SEND (  __context__ , MAKECMD( __context__ , "set_muteoutput" , MAKEKVPAIRNOQUOTES( __context__ , "value" , DATA ) )) ; 
        
        }
    
    /// <summary>
    /// Forces mute on for a 0-based output. It sets the cache and feedback first, then sends value
    /// 1; unlike the toggle, it does not look at the cached state.
    /// </summary>
    private void API_OUTPUTMUTEON ( SplusExecutionContext __context__, ushort OUTPUT )
        {
        CrestronString DATA;
        CrestronString VAL;
        DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        VAL  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 2, this );
        
        
        __context__.SourceCodeLine = 511;
        VAL  .UpdateValue ( "1"  ) ; 
        __context__.SourceCodeLine = 512;
        G_OUTPUT_MUTE [ OUTPUT + 1 ]  = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 513;
        OUTPUT_MUTE [ OUTPUT + 1 ]  .Value = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 515;
        MakeString ( DATA, "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index" , (ushort)( OUTPUT ) ) , MAKEKVPAIR( __context__ , "value" , VAL ) ) ; 
        __context__.SourceCodeLine = 517;
        API_SEND (  __context__ , MAKECMD( __context__ , "set_muteoutput" , MAKEKVPAIRNOQUOTES( __context__ , "value" , DATA ) )) ; 
        
        }
    
    /// <summary>
    /// Forces mute off, mirroring API_OUTPUTMUTEON with value 0.
    /// </summary>
    private void API_OUTPUTMUTEOFF ( SplusExecutionContext __context__, ushort OUTPUT )
        {
        CrestronString DATA;
        CrestronString VAL;
        DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        VAL  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 2, this );
        
        
        __context__.SourceCodeLine = 526;
        VAL  .UpdateValue ( "0"  ) ; 
        __context__.SourceCodeLine = 527;
        G_OUTPUT_MUTE [ OUTPUT + 1 ]  = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 528;
        OUTPUT_MUTE [ OUTPUT + 1 ]  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 530;
        MakeString ( DATA, "[{{{0},{1}}}]", MAKEKVPAIRINT( __context__ , "index" , (ushort)( OUTPUT ) ) , MAKEKVPAIR( __context__ , "value" , VAL ) ) ; 
        __context__.SourceCodeLine = 532;
        API_SEND (  __context__ , MAKECMD( __context__ , "set_muteoutput" , MAKEKVPAIRNOQUOTES( __context__ , "value" , DATA ) )) ; 
        
        }
    
    /// <summary>
    /// Queries power, sources, volume and mute, in that order, after a successful login. Each
    /// parser handles its own reply type independently, whatever order the replies arrive in.
    /// </summary>
    private void API_INIT ( SplusExecutionContext __context__ )
        {
        
        __context__.SourceCodeLine = 539;
        Trace( "(API_Init)\r\n") ; 
        __context__.SourceCodeLine = 541;
        API_GETPOWER (  __context__  ) ; 
        __context__.SourceCodeLine = 542;
        API_GETOUTPUTSOURCE (  __context__  ) ; 
        __context__.SourceCodeLine = 543;
        API_GETOUTPUTVOLUME (  __context__  ) ; 
        __context__.SourceCodeLine = 544;
        API_GETMUTEOUTPUT (  __context__  ) ; 
        
        }
    
    /// <summary>
    /// Handles the login reply. Status 200 starts the full state query. Any other value, including
    /// a missing status read as 65535, is only traced, and no new login is sent from here.
    /// </summary>
    private void API_PARSE_LOGIN ( SplusExecutionContext __context__, CrestronString DATA )
        {
        ushort STATUS = 0;
        
        __context__.SourceCodeLine = 553;
        STATUS = (ushort) ( GETINT( __context__ , DATA , "status" ) ) ; 
        __context__.SourceCodeLine = 555;
        Trace( "(API_Parse_Login) Status[{0:d}]\r\n", (short)STATUS) ; 
        __context__.SourceCodeLine = 557;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 200) )  ) ) 
            { 
            __context__.SourceCodeLine = 558;
            Trace( "Successfully logged in!\r\n") ; 
            __context__.SourceCodeLine = 559;
            API_INIT (  __context__  ) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 561;
            Trace( "Failed to login! Please double check username and password!\r\n") ; 
            }
        
        
        }
    
    /// <summary>
    /// Applies routing feedback from a get_outputsource1 reply whose value is an array of
    /// {"index":n,"value":"m"} objects. index is 0-based and selects the 1-based OUTPUT_SOURCE
    /// element, and value must be an input from 1 to 16.
    /// </summary>
    private void API_PARSE_SOURCES ( SplusExecutionContext __context__, CrestronString DATA )
        {
        ushort COUNT = 0;
        ushort C = 0;
        ushort OUTPUT = 0;
        ushort V = 0;
        CrestronString ARRAY;
        CrestronString ITEM;
        ARRAY  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
        ITEM  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        
        
        __context__.SourceCodeLine = 576;
        ARRAY  .UpdateValue ( GETOBJECT (  __context__ , DATA , "value" )  ) ; 
        __context__.SourceCodeLine = 577;
        // The reply has no bracketed value, so there is nothing to apply.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( ARRAY ) < 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 578;
            return ; 
            } 
        
        __context__.SourceCodeLine = 580;
        COUNT = (ushort) ( GETARRAYCOUNT( __context__ , ARRAY ) ) ; 
        __context__.SourceCodeLine = 581;
        // An empty array, [], counts 0 and stops here.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( COUNT < 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 582;
            return ; 
            } 
        
        __context__.SourceCodeLine = 584;
        ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
        ushort __FN_FOREND_VAL__1 = (ushort)COUNT; 
        int __FN_FORSTEP_VAL__1 = (int)1; 
        // Runs C from 1 through COUNT with a step of 1; the condition also checks the lower bound.
        for ( C  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (C  >= __FN_FORSTART_VAL__1) && (C  <= __FN_FOREND_VAL__1) ) : ( (C  <= __FN_FORSTART_VAL__1) && (C  >= __FN_FOREND_VAL__1) ) ; C  += (ushort)__FN_FORSTEP_VAL__1) 
            {
            __context__.SourceCodeLine = 585;
            ITEM  .UpdateValue ( GETARRAYITEM (  __context__ , ARRAY , C )  ) ; 
            __context__.SourceCodeLine = 586;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( ITEM ) < 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 587;
                // An empty item ends the whole update, leaving the later outputs unchanged.
                return ; 
                } 
            
            __context__.SourceCodeLine = 589;
            // A missing index reads as 65535, and adding 1 wraps to 0, which the next check
            // rejects. A present index 0 becomes output 1.
            OUTPUT = (ushort) ( (GETINT( __context__ , ITEM , "index" ) + 1) ) ; 
            __context__.SourceCodeLine = 590;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( OUTPUT < 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 591;
                return ; 
                } 
            
            __context__.SourceCodeLine = 593;
            V = (ushort) ( Functions.Atoi( GETVALUE( __context__ , ITEM , "value" ) ) ) ; 
            __context__.SourceCodeLine = 594;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue  ( ( Functions.BoolToInt (V < 1) )  ) || Functions.TestForTrue  ( ( Functions.BoolToInt (V > 16) )  ) ) )  ) ) 
                { 
                __context__.SourceCodeLine = 595;
                // An input outside 1 to 16 ends the loop, so later items are not applied either.
                return ; 
                } 
            
            __context__.SourceCodeLine = 597;
            Trace( "(API_Parse_Sources) Sources set to {0:d} for output {1:d}\r\n", (short)V, (short)OUTPUT) ; 
            __context__.SourceCodeLine = 599;
            // OUTPUT comes straight from the reply and is used as the array index.
            OUTPUT_SOURCE [ OUTPUT]  .Value = (ushort) ( V ) ; 
            __context__.SourceCodeLine = 584;
            } 
        
        
        }
    
    /// <summary>
    /// Applies volume feedback from a get_outputvol reply shaped like the source reply. The level
    /// has no range check.
    /// </summary>
    private void API_PARSE_VOLUME ( SplusExecutionContext __context__, CrestronString DATA )
        {
        ushort COUNT = 0;
        ushort C = 0;
        ushort OUTPUT = 0;
        short V = 0;
        CrestronString ARRAY;
        CrestronString ITEM;
        ARRAY  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
        ITEM  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        
        
        __context__.SourceCodeLine = 614;
        ARRAY  .UpdateValue ( GETOBJECT (  __context__ , DATA , "value" )  ) ; 
        __context__.SourceCodeLine = 615;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( ARRAY ) < 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 616;
            return ; 
            } 
        
        __context__.SourceCodeLine = 618;
        COUNT = (ushort) ( GETARRAYCOUNT( __context__ , ARRAY ) ) ; 
        __context__.SourceCodeLine = 619;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( COUNT < 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 620;
            return ; 
            } 
        
        __context__.SourceCodeLine = 622;
        ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
        ushort __FN_FOREND_VAL__1 = (ushort)COUNT; 
        int __FN_FORSTEP_VAL__1 = (int)1; 
        for ( C  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (C  >= __FN_FORSTART_VAL__1) && (C  <= __FN_FOREND_VAL__1) ) : ( (C  <= __FN_FORSTART_VAL__1) && (C  >= __FN_FOREND_VAL__1) ) ; C  += (ushort)__FN_FORSTEP_VAL__1) 
            {
            __context__.SourceCodeLine = 623;
            ITEM  .UpdateValue ( GETARRAYITEM (  __context__ , ARRAY , C )  ) ; 
            __context__.SourceCodeLine = 624;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( ITEM ) < 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 625;
                return ; 
                } 
            
            __context__.SourceCodeLine = 627;
            OUTPUT = (ushort) ( (GETINT( __context__ , ITEM , "index" ) + 1) ) ; 
            __context__.SourceCodeLine = 628;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( OUTPUT < 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 629;
                return ; 
                } 
            
            __context__.SourceCodeLine = 631;
            // Atoi reads the number inside the quoted value.
            V = (short) ( Functions.Atoi( GETVALUE( __context__ , ITEM , "value" ) ) ) ; 
            __context__.SourceCodeLine = 633;
            Trace( "(API_Parse_Volume) Volume Set to {0:d} for output {1:d}\r\n", V, (short)OUTPUT) ; 
            __context__.SourceCodeLine = 635;
            // Overwrites the level echoed by API_SETOUTPUTVOLUME with the level the device
            // reports.
            OUTPUT_VOLUME [ OUTPUT]  .Value = (ushort) ( V ) ; 
            __context__.SourceCodeLine = 622;
            } 
        
        
        }
    
    /// <summary>
    /// Applies mute feedback from a get_muteoutput reply and keeps G_OUTPUT_MUTE in step, so the
    /// next toggle flips from the device's reported state.
    /// </summary>
    private void API_PARSE_MUTE ( SplusExecutionContext __context__, CrestronString DATA )
        {
        ushort COUNT = 0;
        ushort C = 0;
        ushort OUTPUT = 0;
        short V = 0;
        CrestronString ARRAY;
        CrestronString ITEM;
        ARRAY  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
        ITEM  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 256, this );
        
        
        __context__.SourceCodeLine = 650;
        ARRAY  .UpdateValue ( GETOBJECT (  __context__ , DATA , "value" )  ) ; 
        __context__.SourceCodeLine = 651;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( ARRAY ) < 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 652;
            return ; 
            } 
        
        __context__.SourceCodeLine = 654;
        COUNT = (ushort) ( GETARRAYCOUNT( __context__ , ARRAY ) ) ; 
        __context__.SourceCodeLine = 655;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( COUNT < 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 656;
            return ; 
            } 
        
        __context__.SourceCodeLine = 658;
        ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
        ushort __FN_FOREND_VAL__1 = (ushort)COUNT; 
        int __FN_FORSTEP_VAL__1 = (int)1; 
        for ( C  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (C  >= __FN_FORSTART_VAL__1) && (C  <= __FN_FOREND_VAL__1) ) : ( (C  <= __FN_FORSTART_VAL__1) && (C  >= __FN_FOREND_VAL__1) ) ; C  += (ushort)__FN_FORSTEP_VAL__1) 
            {
            __context__.SourceCodeLine = 659;
            ITEM  .UpdateValue ( GETARRAYITEM (  __context__ , ARRAY , C )  ) ; 
            __context__.SourceCodeLine = 660;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.Length( ITEM ) < 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 661;
                return ; 
                } 
            
            __context__.SourceCodeLine = 663;
            OUTPUT = (ushort) ( (GETINT( __context__ , ITEM , "index" ) + 1) ) ; 
            __context__.SourceCodeLine = 664;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( OUTPUT < 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 665;
                return ; 
                } 
            
            __context__.SourceCodeLine = 667;
            V = (short) ( Functions.Atoi( GETVALUE( __context__ , ITEM , "value" ) ) ) ; 
            __context__.SourceCodeLine = 668;
            // Only 0 or 1 is accepted. Any other value ends processing of the remaining items.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue  ( ( Functions.BoolToInt (V != 0) )  ) && Functions.TestForTrue  ( ( Functions.BoolToInt (V != 1) )  ) ) )  ) ) 
                { 
                __context__.SourceCodeLine = 669;
                return ; 
                } 
            
            __context__.SourceCodeLine = 671;
            Trace( "(API_Parse_Mute) Mute Set to {0:d} for output {1:d}\r\n", V, (short)OUTPUT) ; 
            __context__.SourceCodeLine = 673;
            // Cache and output receive the same value here, as they do in the mute commands.
            G_OUTPUT_MUTE [ OUTPUT]  = (ushort) ( V ) ; 
            __context__.SourceCodeLine = 674;
            OUTPUT_MUTE [ OUTPUT]  .Value = (ushort)( V ) ; 
            __context__.SourceCodeLine = 658;
            } 
        
        
        }
    
    /// <summary>
    /// Reads the quoted power value from a get_powerstatus reply. Only the text 1 is traced as on,
    /// and the output is set from its numeric value.
    /// </summary>
    private void API_PARSE_POWER ( SplusExecutionContext __context__, CrestronString DATA )
        {
        CrestronString POWER;
        POWER  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1024, this );
        
        
        __context__.SourceCodeLine = 682;
        POWER  .UpdateValue ( GETVALUE (  __context__ , DATA , "value" )  ) ; 
        __context__.SourceCodeLine = 684;
        Trace( "(API_Parse_Power) Value[{0}]\r\n", POWER ) ; 
        __context__.SourceCodeLine = 686;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (POWER == "1") )  ) ) 
            { 
            __context__.SourceCodeLine = 687;
            Trace( "(API_Parse_Power) Power On\r\n") ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 689;
            Trace( "(API_Parse_Power) Power Off\r\n") ; 
            }
        
        __context__.SourceCodeLine = 692;
        // Atoi of "1" gives 1 and of "0" gives 0, driving POWER_STATE high or low.
        POWER_STATE  .Value = (ushort) ( Functions.Atoi( POWER ) ) ; 
        
        }
    
    /// <summary>
    /// Routes one reply line by its type field after checking its status. Status 402 takes priority
    /// over the type: any reply carrying it triggers a new login and is otherwise ignored.
    /// </summary>
    private void API_PARSERECEIVED ( SplusExecutionContext __context__, CrestronString DATA )
        {
        CrestronString TYPE;
        ushort STATUS = 0;
        TYPE  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 32, this );
        
        
        __context__.SourceCodeLine = 701;
        // TYPE has room for 32 characters and is compared against the known command names below.
        TYPE  .UpdateValue ( GETVALUE (  __context__ , DATA , "type" )  ) ; 
        __context__.SourceCodeLine = 702;
        // STATUS is 65535 when the reply has no status field.
        STATUS = (ushort) ( GETINT( __context__ , DATA , "status" ) ) ; 
        __context__.SourceCodeLine = 704;
        Trace( "(API_ParseReceived) Type[{0}] Status[{1:d}]\r\n", TYPE , (short)STATUS) ; 
        __context__.SourceCodeLine = 706;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == 402) )  ) ) 
            { 
            __context__.SourceCodeLine = 707;
            Trace( "(API_ParseReceived) Unauthorized, attempting to login.") ; 
            __context__.SourceCodeLine = 708;
            API_LOGIN (  __context__  ) ; 
            __context__.SourceCodeLine = 709;
            return ; 
            } 
        
        __context__.SourceCodeLine = 712;
        // Each query reply goes to its parser. Replies to the three set commands are matched but
        // need no action.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "login") )  ) ) 
            { 
            __context__.SourceCodeLine = 713;
            API_PARSE_LOGIN (  __context__ , DATA) ; 
            return ; 
            } 
        
        else 
            {
            __context__.SourceCodeLine = 714;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "get_outputsource1") )  ) ) 
                { 
                __context__.SourceCodeLine = 715;
                API_PARSE_SOURCES (  __context__ , DATA) ; 
                return ; 
                } 
            
            else 
                {
                __context__.SourceCodeLine = 716;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "get_outputvol") )  ) ) 
                    { 
                    __context__.SourceCodeLine = 717;
                    API_PARSE_VOLUME (  __context__ , DATA) ; 
                    return ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 718;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "get_muteoutput") )  ) ) 
                        { 
                        __context__.SourceCodeLine = 719;
                        API_PARSE_MUTE (  __context__ , DATA) ; 
                        } 
                    
                    else 
                        {
                        __context__.SourceCodeLine = 720;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "get_powerstatus") )  ) ) 
                            { 
                            __context__.SourceCodeLine = 721;
                            API_PARSE_POWER (  __context__ , DATA) ; 
                            } 
                        
                        else 
                            {
                            __context__.SourceCodeLine = 722;
                            // Acknowledgements of set commands are matched with no action taken.
                            // Their feedback comes from the updates made when the command was
                            // sent, or from later queries.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "set_muteoutput") )  ) ) 
                                { 
                                } 
                            
                            else 
                                {
                                __context__.SourceCodeLine = 724;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "set_outputsource1") )  ) ) 
                                    {
                                    } 
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 726;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TYPE == "set_outputvol") )  ) ) 
                                        { 
                                        } 
                                    
                                    else 
                                        { 
                                        __context__.SourceCodeLine = 729;
                                        // Any other type, including a reply with no type field, is
                                        // only traced.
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
    /// Pushing POWER_ON sends set_powerstatus with value 1; power feedback is not changed here.
    /// </summary>
    object POWER_ON_OnPush_0 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        // Exceptions from the body go to ObjectCatchHandler, and ObjectFinallyHandler runs with
        // the event arguments either way. Every handler below follows this shape.
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 740;
            Trace( "(POWER_ON)\r\n") ; 
            __context__.SourceCodeLine = 742;
            API_SETPOWER (  __context__ , "1") ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// Pushing POWER_OFF sends set_powerstatus with value 0.
    /// </summary>
    object POWER_OFF_OnPush_1 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 748;
            Trace( "(POWER_OFF)\r\n") ; 
            __context__.SourceCodeLine = 750;
            API_SETPOWER (  __context__ , "0") ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// Handles a push on any OUTPUT_VOLUME_UP element; the same handler is registered on all 16.
    /// </summary>
    object OUTPUT_VOLUME_UP_OnPush_2 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort OUTPUT = 0;
            __context__.SourceCodeLine = 757;
            // GetLastModifiedArrayIndex gives the 1-based element that fired. Subtracting 1 yields
            // the 0-based output, so element 3 sends index 2.
            OUTPUT = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 759;
            Trace( "(OUTPUT_VOLUME_UP) [{0:d}]\r\n", (short)OUTPUT) ; 
            __context__.SourceCodeLine = 761;
            API_OUTPUTVOLUMEUP (  __context__ , (ushort)( (OUTPUT - 1) )) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// On release, reads all output volumes again so OUTPUT_VOLUME shows the level after the step.
    /// </summary>
    object OUTPUT_VOLUME_UP_OnRelease_3 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 766;
            API_GETOUTPUTVOLUME (  __context__  ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// A push on an OUTPUT_VOLUME_DOWN element sends one vol_down for the element index minus 1.
    /// </summary>
    object OUTPUT_VOLUME_DOWN_OnPush_4 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort OUTPUT = 0;
            __context__.SourceCodeLine = 772;
            OUTPUT = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 774;
            Trace( "(OUTPUT_VOLUME_DOWN) [{0:d}]\r\n", (short)OUTPUT) ; 
            __context__.SourceCodeLine = 776;
            API_OUTPUTVOLUMEDOWN (  __context__ , (ushort)( (OUTPUT - 1) )) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// On release, volumes are read again, as for volume up.
    /// </summary>
    object OUTPUT_VOLUME_DOWN_OnRelease_5 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 781;
            API_GETOUTPUTVOLUME (  __context__  ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// A push on a TOGGLE_MUTE_OUTPUT element flips that output's cached mute state.
    /// </summary>
    object TOGGLE_MUTE_OUTPUT_OnPush_6 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort OUTPUT = 0;
            __context__.SourceCodeLine = 788;
            OUTPUT = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 790;
            Trace( "(TOGGLE_MUTE_OUTPUT) [{0:d}]\r\n", (short)OUTPUT) ; 
            __context__.SourceCodeLine = 792;
            API_TOGGLEOUTPUTMUTE (  __context__ , (ushort)( (OUTPUT - 1) )) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// A push on a MUTE_OUTPUT_ON element mutes the output at the element index minus 1.
    /// </summary>
    object MUTE_OUTPUT_ON_OnPush_7 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort OUTPUT = 0;
            __context__.SourceCodeLine = 798;
            OUTPUT = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 800;
            Trace( "(MUTE_OUTPUT_ON) [{0:d}]\r\n", (short)OUTPUT) ; 
            __context__.SourceCodeLine = 802;
            API_OUTPUTMUTEON (  __context__ , (ushort)( (OUTPUT - 1) )) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// A push on a MUTE_OUTPUT_OFF element unmutes the output at the element index minus 1.
    /// </summary>
    object MUTE_OUTPUT_OFF_OnPush_8 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort OUTPUT = 0;
            __context__.SourceCodeLine = 809;
            OUTPUT = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 811;
            Trace( "(MUTE_OUTPUT_OFF) [{0:d}]\r\n", (short)OUTPUT) ; 
            __context__.SourceCodeLine = 813;
            API_OUTPUTMUTEOFF (  __context__ , (ushort)( (OUTPUT - 1) )) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// Stores the pressed output as the 0-based half of a pending route, then tries to send the
    /// route.
    /// </summary>
    object SELECT_OUTPUT_OnPush_9 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort OUTPUT = 0;
            __context__.SourceCodeLine = 819;
            OUTPUT = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 821;
            Trace( "(SELECT_OUTPUT) [{0:d}]\r\n", (short)OUTPUT) ; 
            __context__.SourceCodeLine = 823;
            // Element 1 becomes output 0, the value API_SETOUTPUTSOURCE sends as index.
            G_SELECTED_OUTPUT = (ushort) ( (OUTPUT - 1) ) ; 
            __context__.SourceCodeLine = 825;
            API_SETOUTPUTSOURCE (  __context__ , (ushort)( G_SELECTED_OUTPUT ) , (ushort)( G_SELECTED_INPUT )) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// Stores the pressed input as the other half of a pending route, then tries to send the route.
    /// </summary>
    object SELECT_INPUT_OnPush_10 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort INPUT = 0;
            __context__.SourceCodeLine = 831;
            INPUT = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 833;
            Trace( "(SELECT_INPUT) [{0:d}]\r\n", (short)INPUT) ; 
            __context__.SourceCodeLine = 835;
            // Kept 1-based, unlike the output: element 3 is sent as input 3, within the 1 to 16
            // range API_PARSE_SOURCES accepts in replies.
            G_SELECTED_INPUT = (ushort) ( INPUT ) ; 
            __context__.SourceCodeLine = 837;
            API_SETOUTPUTSOURCE (  __context__ , (ushort)( G_SELECTED_OUTPUT ) , (ushort)( G_SELECTED_INPUT )) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// Sends the new level of whichever SET_OUTPUT_VOLUME element changed, addressed to the element
    /// index minus 1.
    /// </summary>
    object SET_OUTPUT_VOLUME_OnChange_11 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            short LEVEL = 0;
            ushort OUTPUT = 0;
            __context__.SourceCodeLine = 844;
            OUTPUT = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 846;
            Trace( "(SET_OUTPUT_VOLUME) [{0:d}] - {1:d}\r\n", (short)OUTPUT, (short)SET_OUTPUT_VOLUME[ OUTPUT] .UshortValue) ; 
            __context__.SourceCodeLine = 848;
            // ShortValue reads the analog value as signed, so 65526 arrives as -10 and is sent as
            // -10.
            LEVEL = (short) ( SET_OUTPUT_VOLUME[ OUTPUT].ShortValue ) ; 
            __context__.SourceCodeLine = 850;
            API_SETOUTPUTVOLUME (  __context__ , (ushort)( (OUTPUT - 1) ), (short)( LEVEL )) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    /// <summary>
    /// Only traces the connect event. Login starts from the status handler when the status becomes
    /// 2.
    /// </summary>
    object CLIENT_OnSocketConnect_12 ( Object __Info__ )
    
        { 
        SocketEventInfo __SocketInfo__ = (SocketEventInfo)__Info__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
            __context__.SourceCodeLine = 855;
            Trace( "(SOCKETCONNECT)\r\n") ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SocketInfo__); }
        return this;
        
    }
    
    /// <summary>
    /// Only traces. API_SEND's gate depends on the status handler, not on this event.
    /// </summary>
    object CLIENT_OnSocketDisconnect_13 ( Object __Info__ )
    
        { 
        SocketEventInfo __SocketInfo__ = (SocketEventInfo)__Info__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
            __context__.SourceCodeLine = 860;
            Trace( "(SOCKETDISCONNECT)\r\n") ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SocketInfo__); }
        return this;
        
    }
    
    /// <summary>
    /// Takes each complete line out of the socket buffer and passes it to API_PARSERECEIVED. A
    /// partial line without its line feed stays in SocketRxBuf until a later receive event
    /// completes it.
    /// </summary>
    object CLIENT_OnSocketReceive_14 ( Object __Info__ )
    
        { 
        SocketEventInfo __SocketInfo__ = (SocketEventInfo)__Info__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
            CrestronString DATA;
            // Sized like the 10240-byte client buffer, so a line as long as the buffer still fits.
            DATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 10240, this );
            
            __context__.SourceCodeLine = 867;
            // Find returns a 1-based position, or 0 when the text is absent, so the loop runs
            // while at least one complete line is buffered.
            while ( Functions.TestForTrue  ( ( Functions.Find( "\n" , CLIENT .SocketRxBuf ) )  ) ) 
                { 
                __context__.SourceCodeLine = 869;
                // Remove takes and deletes the text through the first line feed. The line feed is
                // part of DATA, and each pass handles exactly one reply.
                DATA  .UpdateValue ( Functions.Remove ( "\n" , CLIENT .SocketRxBuf )  ) ; 
                __context__.SourceCodeLine = 871;
                Trace( "(SOCKETRECEIVE): Data Received: {0}\r\n", DATA ) ; 
                __context__.SourceCodeLine = 873;
                API_PARSERECEIVED (  __context__ , DATA) ; 
                __context__.SourceCodeLine = 867;
                } 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SocketInfo__); }
        return this;
        
    }
    
    /// <summary>
    /// Tracks socket status changes and starts the login sequence on each change into status 2.
    /// </summary>
    object CLIENT_OnSocketStatus_15 ( Object __Info__ )
    
        { 
        SocketEventInfo __SocketInfo__ = (SocketEventInfo)__Info__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
            ushort STATUS = 0;
            __context__.SourceCodeLine = 880;
            STATUS = (ushort) ( __SocketInfo__.SocketStatus ) ; 
            __context__.SourceCodeLine = 882;
            Trace( "(SOCKETSTATUS): Status: {0}\r\n", GETSOCKETERROR( __context__ , (ushort)( STATUS ) ) ) ; 
            __context__.SourceCodeLine = 884;
            // Repeated reports of the same status do nothing, so login is sent once per change
            // into the connected state.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( !(STATUS == G_SOCKETSTATUS) ))  ) ) 
                { 
                __context__.SourceCodeLine = 885;
                // Stored before API_LOGIN because API_SEND checks G_SOCKETSTATUS. In the other
                // order, the login would be dropped.
                G_SOCKETSTATUS = (short) ( STATUS ) ; 
                __context__.SourceCodeLine = 887;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (G_SOCKETSTATUS == 2) )  ) ) 
                    {
                    __context__.SourceCodeLine = 888;
                    API_LOGIN (  __context__  ) ; 
                    }
                
                }
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SocketInfo__); }
        return this;
        
    }
    
/// <summary>
/// Startup: clears the route selection, waits for initialization, then opens the TCP connection.
/// From then on, everything is driven by events.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
        {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        
        __context__.SourceCodeLine = 904;
        // 99 in both halves means no route is pending, which API_SETOUTPUTSOURCE checks for.
        G_SELECTED_OUTPUT = (ushort) ( 99 ) ; 
        __context__.SourceCodeLine = 905;
        G_SELECTED_INPUT = (ushort) ( 99 ) ; 
        __context__.SourceCodeLine = 907;
        // The connection is opened only after this returns.
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 914;
        // Connects to IP_ADDRESS on TCP port 8080. The socket status and receive handlers take
        // over from here.
        G_CONNECTIONSTATUS = (short) ( Functions.SocketConnectClient( CLIENT , IP_ADDRESS , (ushort)( 8080 ), (ushort)( 1 ) ) ) ; 
        
        
        }
        
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
        return __obj__;
        }
    
/// <summary>
/// Builds every signal, parameter and the TCP client, registers each under its join number, and
/// attaches the event handlers.
/// </summary>
public override void LogosSplusInitialize()
    {
    // Copies the host-name resolution setting from a SocketInfo for one socket into the initial
    // parameters.
    SocketInfo __socketinfo__ = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
    _SplusNVRAM = new SplusNVRAM( this );
    G_OUTPUT_MUTE  = new ushort[ 17 ];
    
    // 10240 bytes of receive buffer, matching the line buffer in the receive handler.
    CLIENT  = new SplusTcpClient ( 10240, this );
    
    POWER_ON = new DigitalInput( POWER_ON__DigitalInput__, this );
    m_DigitalInputList.Add( POWER_ON__DigitalInput__, POWER_ON );
    
    POWER_OFF = new DigitalInput( POWER_OFF__DigitalInput__, this );
    m_DigitalInputList.Add( POWER_OFF__DigitalInput__, POWER_OFF );
    
    // Each array element i+1 gets join number base + i and is also given the base. The same
    // pattern repeats for every input array below.
    SELECT_OUTPUT = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        SELECT_OUTPUT[i+1] = new DigitalInput( SELECT_OUTPUT__DigitalInput__ + i, SELECT_OUTPUT__DigitalInput__, this );
        m_DigitalInputList.Add( SELECT_OUTPUT__DigitalInput__ + i, SELECT_OUTPUT[i+1] );
        }
    
    SELECT_INPUT = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        SELECT_INPUT[i+1] = new DigitalInput( SELECT_INPUT__DigitalInput__ + i, SELECT_INPUT__DigitalInput__, this );
        m_DigitalInputList.Add( SELECT_INPUT__DigitalInput__ + i, SELECT_INPUT[i+1] );
        }
    
    OUTPUT_VOLUME_UP = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        OUTPUT_VOLUME_UP[i+1] = new DigitalInput( OUTPUT_VOLUME_UP__DigitalInput__ + i, OUTPUT_VOLUME_UP__DigitalInput__, this );
        m_DigitalInputList.Add( OUTPUT_VOLUME_UP__DigitalInput__ + i, OUTPUT_VOLUME_UP[i+1] );
        }
    
    OUTPUT_VOLUME_DOWN = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        OUTPUT_VOLUME_DOWN[i+1] = new DigitalInput( OUTPUT_VOLUME_DOWN__DigitalInput__ + i, OUTPUT_VOLUME_DOWN__DigitalInput__, this );
        m_DigitalInputList.Add( OUTPUT_VOLUME_DOWN__DigitalInput__ + i, OUTPUT_VOLUME_DOWN[i+1] );
        }
    
    MUTE_OUTPUT_ON = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        MUTE_OUTPUT_ON[i+1] = new DigitalInput( MUTE_OUTPUT_ON__DigitalInput__ + i, MUTE_OUTPUT_ON__DigitalInput__, this );
        m_DigitalInputList.Add( MUTE_OUTPUT_ON__DigitalInput__ + i, MUTE_OUTPUT_ON[i+1] );
        }
    
    MUTE_OUTPUT_OFF = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        MUTE_OUTPUT_OFF[i+1] = new DigitalInput( MUTE_OUTPUT_OFF__DigitalInput__ + i, MUTE_OUTPUT_OFF__DigitalInput__, this );
        m_DigitalInputList.Add( MUTE_OUTPUT_OFF__DigitalInput__ + i, MUTE_OUTPUT_OFF[i+1] );
        }
    
    TOGGLE_MUTE_OUTPUT = new InOutArray<DigitalInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        TOGGLE_MUTE_OUTPUT[i+1] = new DigitalInput( TOGGLE_MUTE_OUTPUT__DigitalInput__ + i, TOGGLE_MUTE_OUTPUT__DigitalInput__, this );
        m_DigitalInputList.Add( TOGGLE_MUTE_OUTPUT__DigitalInput__ + i, TOGGLE_MUTE_OUTPUT[i+1] );
        }
    
    POWER_STATE = new DigitalOutput( POWER_STATE__DigitalOutput__, this );
    m_DigitalOutputList.Add( POWER_STATE__DigitalOutput__, POWER_STATE );
    
    OUTPUT_MUTE = new InOutArray<DigitalOutput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        // Output array elements are created with only their own join number, without the base.
        OUTPUT_MUTE[i+1] = new DigitalOutput( OUTPUT_MUTE__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( OUTPUT_MUTE__DigitalOutput__ + i, OUTPUT_MUTE[i+1] );
        }
    
    SET_OUTPUT_VOLUME = new InOutArray<AnalogInput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        SET_OUTPUT_VOLUME[i+1] = new AnalogInput( SET_OUTPUT_VOLUME__AnalogSerialInput__ + i, SET_OUTPUT_VOLUME__AnalogSerialInput__, this );
        m_AnalogInputList.Add( SET_OUTPUT_VOLUME__AnalogSerialInput__ + i, SET_OUTPUT_VOLUME[i+1] );
        }
    
    OUTPUT_SOURCE = new InOutArray<AnalogOutput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        OUTPUT_SOURCE[i+1] = new AnalogOutput( OUTPUT_SOURCE__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( OUTPUT_SOURCE__AnalogSerialOutput__ + i, OUTPUT_SOURCE[i+1] );
        }
    
    OUTPUT_VOLUME = new InOutArray<AnalogOutput>( 16, this );
    for( uint i = 0; i < 16; i++ )
        {
        OUTPUT_VOLUME[i+1] = new AnalogOutput( OUTPUT_VOLUME__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( OUTPUT_VOLUME__AnalogSerialOutput__ + i, OUTPUT_VOLUME[i+1] );
        }
    
    // The three string parameters are registered at 10, 11 and 12.
    IP_ADDRESS = new StringParameter( IP_ADDRESS__Parameter__, this );
    m_ParameterList.Add( IP_ADDRESS__Parameter__, IP_ADDRESS );
    USERNAME = new StringParameter( USERNAME__Parameter__, this );
    m_ParameterList.Add( USERNAME__Parameter__, USERNAME );
    PASSWORD = new StringParameter( PASSWORD__Parameter__, this );
    m_ParameterList.Add( PASSWORD__Parameter__, PASSWORD );
    
    
    // All elements of an array share one handler, which finds its element with
    // GetLastModifiedArrayIndex. Volume up/down react to both push and release, SET_OUTPUT_VOLUME
    // to any change, and the other arrays to pushes only.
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
        TOGGLE_MUTE_OUTPUT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( TOGGLE_MUTE_OUTPUT_OnPush_6, false ) );
    for( uint i = 0; i < 16; i++ )
        MUTE_OUTPUT_ON[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTE_OUTPUT_ON_OnPush_7, false ) );
    for( uint i = 0; i < 16; i++ )
        MUTE_OUTPUT_OFF[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTE_OUTPUT_OFF_OnPush_8, false ) );
    for( uint i = 0; i < 16; i++ )
        SELECT_OUTPUT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECT_OUTPUT_OnPush_9, false ) );
    for( uint i = 0; i < 16; i++ )
        SELECT_INPUT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECT_INPUT_OnPush_10, false ) );
    for( uint i = 0; i < 16; i++ )
        SET_OUTPUT_VOLUME[i+1].OnAnalogChange.Add( new InputChangeHandlerWrapper( SET_OUTPUT_VOLUME_OnChange_11, false ) );
    
    // Socket events: connect and disconnect only trace, receive parses replies, and status drives
    // login.
    CLIENT.OnSocketConnect.Add( new SocketHandlerWrapper( CLIENT_OnSocketConnect_12, false ) );
    CLIENT.OnSocketDisconnect.Add( new SocketHandlerWrapper( CLIENT_OnSocketDisconnect_13, false ) );
    CLIENT.OnSocketReceive.Add( new SocketHandlerWrapper( CLIENT_OnSocketReceive_14, false ) );
    CLIENT.OnSocketStatus.Add( new SocketHandlerWrapper( CLIENT_OnSocketStatus_15, false ) );
    
    
    // The NVRAM structure declares no fields.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
    }

/// <summary>
/// No SIMPL# initialization is done.
/// </summary>
public override void LogosSimplSharpInitialize()
    {
    
    
    }

/// <summary>
/// Passes the instance name, reference ID and string encoding to SplusObject.
/// </summary>
public UserModuleClass_EPISODE_EA_RSP_V1_3 ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}

/// <summary>
/// Returns 1 for null and 0 otherwise.
/// </summary>
public int IsNull( object obj ) { if (obj != null) return 0; return 1; }
    /// <summary>
    /// Empty NVRAM structure, created and assigned to NVRAM in LogosSplusInitialize.
    /// </summary>
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    
    
    
    }
    
    /// <summary>
    /// Event wrapper that turns the bool results of CEvent into 1 or 0.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        public void Close() { base.Close(); }
        public int Reset() { return base.Reset() ? 1 : 0; } 
        public int Set() { return base.Set() ? 1 : 0; }
        public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; } 
    }
    
    /// <summary>
    /// Mutex wrapper that turns the bool result of WaitForMutex into 1 or 0.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        public void Close() { base.Close(); }
        public void ReleaseMutex() { base.ReleaseMutex(); }
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; } 
    }
    
}
}
