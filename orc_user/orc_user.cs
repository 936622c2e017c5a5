/*
 * Declares P/Invoke bindings for the native orc_user.dll, together with the fixed-layout records
 * its calls exchange: channel configuration, digital status and plain float values. Most data
 * calls take a text prefix plus a first and last index. Each data entry point comes in two
 * overloads, one passing a managed array and the other the address of a single element. The rem_
 * variants put a server string ahead of the same arguments. Each binding returns the native int as
 * is and does no checking of its own, and the structs and constants must stay byte for byte in
 * step with the native layout.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Holds only constants, nested structs and extern declarations, so nothing keeps state between
/// calls.
/// </summary>
class orc_user {
    /// <summary>
    /// These constants set the widths of the inline text buffers, and each field adds 4 to its
    /// constant. Changing one moves the offset of every later field in its struct, and the layout
    /// then no longer matches the native side.
    /// </summary>
    const int ORC_PREFIX_SIZE = 2;
    const int ORC_TAG_SIZE = 15;
    const int ORC_DESC_SIZE = 32;
    const int ORC_DIG_DESC_SIZE = 32;
    const int ORC_MSG_SIZE = 32;
    const int ORC_UNITS_SIZE = 8;

//======================================= AN I/O ==================================//

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct CS_AN_CONFIG {
        /// <summary>
        /// Layout under Pack=4: eleven ints fill bytes 0 to 43, units adds 12 bytes (8+4) to reach
        /// 56, nine floats reach 92 and the two priorities 100. The two 36-byte messages then end
        /// the struct at 172 bytes. Flags are 4-byte ints rather than bool, so they are copied as
        /// is.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int     enabled;
	[MarshalAs(UnmanagedType.I4)] public int     ev_on;
	[MarshalAs(UnmanagedType.I4)] public int     al_hi_on;
	[MarshalAs(UnmanagedType.I4)] public int     hs_hi_on;
	[MarshalAs(UnmanagedType.I4)] public int     common_hi;
	[MarshalAs(UnmanagedType.I4)] public int     al_lo_on;
	[MarshalAs(UnmanagedType.I4)] public int     hs_lo_on;
	[MarshalAs(UnmanagedType.I4)] public int     common_lo;
	[MarshalAs(UnmanagedType.I4)] public int     sig_on;
	[MarshalAs(UnmanagedType.I4)] public int     ref_on;
	[MarshalAs(UnmanagedType.I4)] public int     scale_on;
	/// <summary>
	/// ByValTStr embeds the text as a fixed ANSI byte array inside the struct, and the marshaler
	/// writes a terminator into it. Units therefore keeps at most 11 characters, and longer strings
	/// are cut off.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=ORC_UNITS_SIZE+4)] public string units;
	[MarshalAs(UnmanagedType.R4)] public float  scale;
	[MarshalAs(UnmanagedType.R4)] public float  offset;
	[MarshalAs(UnmanagedType.R4)] public float  ev_high;
	[MarshalAs(UnmanagedType.R4)] public float  ev_low;
	[MarshalAs(UnmanagedType.R4)] public float  al_high;
	[MarshalAs(UnmanagedType.R4)] public float  hs_high;
	[MarshalAs(UnmanagedType.R4)] public float  al_low;
	[MarshalAs(UnmanagedType.R4)] public float  hs_low;
	[MarshalAs(UnmanagedType.R4)] public float  sig_change;
	[MarshalAs(UnmanagedType.I4)] public int     al_hi_priority;
	[MarshalAs(UnmanagedType.I4)] public int     al_lo_priority;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=ORC_MSG_SIZE+4)] public string al_hi_message;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=ORC_MSG_SIZE+4)] public string al_lo_message;
    }
  
    /// <summary>
    /// No length travels with the array pointer, so the array must be long enough for whatever the
    /// native routine writes for the first to last range. A float[] is blittable, so it is pinned
    /// and native writes land in it directly.
    /// </summary>
    [DllImport("orc_user.dll",  EntryPoint="orc_read_an",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_read_an(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] float[]     lpValues
	);

    /// <summary>
    /// Same entry point, but it passes the address of one float, so the native side gets only that
    /// single value's storage.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_read_an",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_read_an(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref float       lpValues
	);

    /// <summary>
    /// Eight 4-byte ints make 32 bytes with no padding. The struct is blittable, so arrays of it
    /// are pinned rather than copied.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct CS_D_STATUS {
        [MarshalAs(UnmanagedType.I4)] public int     an_dig;
	[MarshalAs(UnmanagedType.I4)] public int     error_status;
	[MarshalAs(UnmanagedType.I4)] public int     status;
	[MarshalAs(UnmanagedType.I4)] public int     ev_tog;
	[MarshalAs(UnmanagedType.I4)] public int     event_status;
	[MarshalAs(UnmanagedType.I4)] public int     al_tog;
	[MarshalAs(UnmanagedType.I4)] public int     alarm;
	[MarshalAs(UnmanagedType.I4)] public int     unack;
    }
    
    /// <summary>
    /// Status reads follow the same prefix, first and last convention, with the caller allocating
    /// the CS_D_STATUS array.
    /// </summary>
    [DllImport("orc_user.dll",  EntryPoint="orc_read_stat",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_read_stat(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] CS_D_STATUS[]      vb_dig
	);

    [DllImport("orc_user.dll", EntryPoint="orc_read_stat",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_read_stat(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref CS_D_STATUS     vb_dig
	);


    /// <summary>
    /// Six ints take 24 bytes, on_desc and off_desc at 36 bytes each reach 96, al_priority ends at
    /// 100 and al_message at 136.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct CS_DIG_CONFIG {
        [MarshalAs(UnmanagedType.I4)] public int     enabled;
	[MarshalAs(UnmanagedType.I4)] public int     ev_on;
	[MarshalAs(UnmanagedType.I4)] public int     al_on;
	[MarshalAs(UnmanagedType.I4)] public int     common;
	[MarshalAs(UnmanagedType.I4)] public int     al_stat;
	[MarshalAs(UnmanagedType.I4)] public int     ev_stat;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=ORC_DIG_DESC_SIZE+4)] public string on_desc;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=ORC_DIG_DESC_SIZE+4)] public string off_desc;
	[MarshalAs(UnmanagedType.I4)] public int     al_priority;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=ORC_DIG_DESC_SIZE+4)] public string al_message;
    }

    /// <summary>
    /// The analog block (172 bytes) and the digital block (136 bytes) sit one after another without
    /// overlapping, 308 bytes in all, so both are marshaled on every call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct CS_CHAN {
        public CS_AN_CONFIG   an;
	public CS_DIG_CONFIG  dig;
    }
    

    /// <summary>
    /// Tag uses bytes 0 to 18 and desc bytes 19 to 54. Pack=4 then pads type to offset 56, chan
    /// starts at 60 and the record totals 368 bytes. Because it holds strings, the struct is not
    /// blittable and is converted field by field on each call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct CS_CHAN_CONFIG {
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=ORC_TAG_SIZE+4)] public string tag;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=ORC_DESC_SIZE+4)] public string desc;
	[MarshalAs(UnmanagedType.I4)] public int     type;
	public CS_CHAN        chan;
    }


    /// <summary>
    /// The config array is copied into native memory and copied back only because Out is set, so
    /// without it a read's results would never reach the managed array.
    /// </summary>
    [DllImport("orc_user.dll",  EntryPoint="orc_read_config",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_read_config(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] CS_CHAN_CONFIG[]    vb_bconf
	);

    /// <summary>
    /// The single record is converted to native form before the call and back again after it.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_read_config",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_read_config(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref CS_CHAN_CONFIG     vb_bconf
	);


    /// <summary>
    /// Writes reuse the read signature, and because the float array is pinned, any values the
    /// native side changes stay visible afterwards.
    /// </summary>
    [DllImport("orc_user.dll",  EntryPoint="orc_write_an",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_write_an(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] float[]     lpValues
	);

    [DllImport("orc_user.dll", EntryPoint="orc_write_an",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_write_an(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref float       lpValues
	);

    /// <summary>
    /// Digital writes send CS_D_STATUS records for the first to last range, and the same array
    /// length rule applies.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_write_dig",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_write_dig(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] CS_D_STATUS[]     vb_stat
	);

    [DllImport("orc_user.dll", EntryPoint="orc_write_dig",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_write_dig(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref CS_D_STATUS      vb_stat
	);

    /// <summary>
    /// Each 368-byte record is converted before the call, so text longer than its buffer is
    /// truncated on the way in.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_write_config",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_write_config(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] CS_CHAN_CONFIG[]   vb_conf
	);
    

    [DllImport("orc_user.dll", EntryPoint="orc_write_config",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_write_config(
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref CS_CHAN_CONFIG     vb_conf
	);

    /// <summary>
    /// The logger name goes out as a null-terminated ANSI copy, so the native side cannot change
    /// the managed string.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_enable_logger",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_enable_logger(
	[In] string     logger_name
	);
    
    [DllImport("orc_user.dll", EntryPoint="orc_disable_logger",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_disable_logger(
	[In] string     logger_name
	);
    
    /// <summary>
    /// Takes only the prefix, with no index range.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_start_reports",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_start_reports(
	[In] string     prefix
	);

    [DllImport("orc_user.dll", EntryPoint="orc_finish_reports",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_finish_reports(
	[In] string     prefix
	);

    
    /// <summary>
    /// Addresses one entry by index instead of a first to last range.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_clear_sig",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_clear_sig(
	[In] string     prefix,
	[In] int            entry
	);

    /// <summary>
    /// If the native call waits, it holds the calling thread for that time.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_wait_update",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_wait_update(
	[In] string     prefix,
	[In] int            entry
	);

    /// <summary>
    /// With CharSet.Ansi the char is marshaled as a single ANSI byte, so a command outside that
    /// code page does not arrive intact.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_control_logger",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_control_logger(
	[In] string     logger_name,
	[In] char      cmd
	);
    
    /// <summary>
    /// Name and text are both converted to ANSI, and characters with no ANSI form are replaced
    /// during conversion.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="orc_write_logtext",
		   CharSet=CharSet.Ansi)]
    public static extern int orc_write_logtext(
	[In] string     logger_name,
	[In] string     logger_text
	);
    

//=============================================== For VB only ==============================//
    
    [DllImport("orc_user.dll", EntryPoint="rem_read_an",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_read_an(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] float[]     lpValues
	);


    /// <summary>
    /// Single-value form of rem_read_an, where server comes before the arguments of orc_read_an's
    /// ref overload.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="rem_read_an",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_read_an(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref float       lpValues
	);
    
    
    /// <summary>
    /// Remote status read, under the same array length rule as orc_read_stat.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="rem_read_stat",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_read_stat(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] CS_D_STATUS[]      vb_dig
	);

    [DllImport("orc_user.dll", EntryPoint="rem_read_stat",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_read_stat(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref CS_D_STATUS     vb_dig
	);


    /// <summary>
    /// As with orc_read_config, results reach the array only because of the Out direction.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="rem_read_config",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_read_config(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] CS_CHAN_CONFIG[]    vb_bconf
	);

    [DllImport("orc_user.dll", EntryPoint="rem_read_config",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_read_config(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref CS_CHAN_CONFIG     vb_bconf
	);


    /// <summary>
    /// Remote float write, with server prepended to orc_write_an's arguments.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="rem_write_an",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_write_an(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] float[]     lpValues
	);

    [DllImport("orc_user.dll", EntryPoint="rem_write_an",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_write_an(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref float       lpValues
	);

    /// <summary>
    /// Remote digital write over the first to last range.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="rem_write_dig",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_write_dig(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] CS_D_STATUS[]     vb_stat
	);

    [DllImport("orc_user.dll", EntryPoint="rem_write_dig",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_write_dig(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref CS_D_STATUS      vb_stat
	);

    /// <summary>
    /// Remote config write, where text is truncated to its buffer before the call.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="rem_write_config",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_write_config(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out, MarshalAs(UnmanagedType.LPArray)] CS_CHAN_CONFIG[]   vb_conf
	);

    [DllImport("orc_user.dll", EntryPoint="rem_write_config",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_write_config(
	[In] string server,
	[In] string prefix,
	[In] int first,
	[In] int last,
	[In, Out] ref CS_CHAN_CONFIG     vb_conf
	);
    
    /// <summary>
    /// The server and logger name are both passed as ANSI strings.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="rem_enable_logger",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_enable_logger(
	[In] string server,
	[In] string logger_name
	);
    
    [DllImport("orc_user.dll", EntryPoint="rem_disable_logger",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_disable_logger(
	[In] string server,
	[In] string logger_name
	);
    
    /// <summary>
    /// As in orc_control_logger, cmd crosses as one ANSI byte.
    /// </summary>
    [DllImport("orc_user.dll", EntryPoint="rem_control_logger",
		   CharSet=CharSet.Ansi)]
    public static extern int rem_control_logger(
	[In] string server,
	[In] string logger_name,
	[In] char      cmd
	);
}
