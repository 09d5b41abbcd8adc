/*
 * Wraps a native spell-checking library in one class of static methods. Private extern
 * declarations match the native entry points, and public wrappers forward to them after growing
 * StringBuilder buffers, turning bools into 0/1 shorts and Colors into Win32 color values. The
 * SpellApi calls mostly take a session id plus a block or lexicon id; the dialog group takes no
 * sid, and its checking calls take window handles instead. Output text comes back through builders
 * whose Capacity is sent as the buffer size, so wrappers grow the builder first. Only GetLex and
 * Suggest unpack zero-separated byte buffers, both through bfrToStringArray, and the class holds
 * no fields, so no state is kept between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Solridex.InScribe.Editor.Spellchecking.Sentry
{
    /// <summary>
    /// The type is only static members around one native library. Calls pass a session id (sid)
    /// that comes from OpenSession and is released by CloseSession.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public class SpellingCheckerEngine
    {
        #region constants

        /// <summary>
        /// Longest word, in characters, that the single-word output buffers are sized for. Every
        /// wrapper with one word of output grows its builder to MAX_WORD_SZ, and the two deletion
        /// wrappers build their 162-character minimum from this value and MAX_WORD_SZ together.
        /// </summary>
        public const int MAX_WORD_LEN = 80;
        /// <summary>
        /// The one extra slot holds the terminating zero, so 80 characters need 81.
        /// </summary>
        public const int MAX_WORD_SZ = MAX_WORD_LEN + 1;
        public const int MAX_SUGGEST_DEPTH = 100;

        /* Error codes */

        public const int BAD_SESSION_ID_ERR = (-2);
        /// <summary>
        /// Error codes are negative and not consecutive (there is no -1, -5, -10 or -11), so
        /// compare a result against the named constant rather than using it as an index. Suggest
        /// relies on the sign alone and treats any result below zero as one of these.
        /// </summary>
        public const int WORD_NOT_FOUND_ERR = (-3);
        public const int FILE_NOT_FOUND_ERR = (-4);
        public const int UNKNOWN_ACTION_ERR = (-6);
        public const int BAD_LEXICON_ID_ERR = (-7);
        /// <summary>
        /// Each wrapper sends its builder's Capacity as the buffer size. Calling EnsureCapacity on
        /// the builder with a larger value before the call is therefore the only way a caller can
        /// give the engine more room.
        /// </summary>
        public const int BUFFER_TOO_SMALL_ERR = (-8);
        public const int READ_ONLY_LEXICON_ERR = (-9);
        public const int OUT_OF_MEMORY_ERR = (-12);
        public const int UNSUPPORTED_ACTION_ERR = (-13);
        public const int LEXICON_EXISTS_ERR = (-14);
        public const int BAD_BLOCK_ID_ERR = (-16);
        public const int CANCEL_ERR = (-17);
        public const int INVALID_WORD_ERR = (-19);
        public const int WORD_OUT_OF_SEQUENCE_ERR = (-20);
        public const int FILE_READ_ERR = (-22);
        public const int FILE_WRITE_ERR = (-23);
        public const int FILE_OPEN_ERR = (-24);
        public const int BUSY_ERR = (-25);
        public const int UNKNOWN_LEX_FORMAT_ERR = (-26);

        /* Result codes */

        public const short OK_RSLT = 0x0000;
        /// <summary>
        /// Apart from END_OF_TEXT_RSLT, result codes are distinct single bits, so one result may
        /// combine several of them. Test with (result &amp; flag) != 0. OK_RSLT is zero and means
        /// that no flag bit is set.
        /// </summary>
        public const short MISSPELLED_WORD_RSLT = 0x0001;
        public const short AUTO_CHANGE_WORD_RSLT = 0x0002;
        public const short CONDITIONALLY_CHANGE_WORD_RSLT = 0x0004;
        public const short UNCAPPED_WORD_RSLT = 0x0008;
        public const short MIXED_CASE_WORD_RSLT = 0x0010;
        public const short MIXED_DIGITS_WORD_RSLT = 0x0020;
        public const short END_OF_BLOCK_RSLT = 0x0040;
        /// <summary>
        /// Has the same bit value as END_OF_BLOCK_RSLT, so a result test cannot tell the two apart.
        /// </summary>
        public const short END_OF_TEXT_RSLT = 0x0040;   // Alias of END_OF_BLOCK_RSLT
        /// <summary>
        /// All result bits fit in the low byte: OR-ing every flag gives 0x00FF, well under the
        /// short sign bit. A negative return can therefore never be a combination of result flags,
        /// only an error code.
        /// </summary>
        public const short DOUBLED_WORD_RSLT = 0x0080;

        /* Option flags */

        public const uint IGNORE_CAPPED_WORD_OPT = 0x00000001;
        public const uint IGNORE_MIXED_CASE_OPT = 0x00000002;
        public const uint IGNORE_MIXED_DIGITS_OPT = 0x00000004;
        public const uint IGNORE_ALL_CAPS_WORD_OPT = 0x00000008;
        public const uint REPORT_UNCAPPED_OPT = 0x00000010;
        public const uint REPORT_MIXED_CASE_OPT = 0x00000020;
        public const uint REPORT_MIXED_DIGITS_OPT = 0x00000040;
        public const uint REPORT_SPELLING_OPT = 0x00000080;
        public const uint REPORT_DOUBLED_WORD_OPT = 0x00000100;
        public const uint CASE_SENSITIVE_OPT = 0x00000200;
        public const uint SPLIT_HYPHENATED_WORDS_OPT = 0x00000400;
        public const uint SPLIT_CONTRACTED_WORDS_OPT = 0x00000800;
        public const uint SPLIT_WORDS_OPT = 0x00001000;
        public const uint SUGGEST_SPLIT_WORDS_OPT = 0x00002000;
        public const uint SUGGEST_PHONETIC_OPT = 0x00004000;
        public const uint SUGGEST_TYPOGRAPHICAL_OPT = 0x00008000;
        public const uint STRIP_POSSESSIVES_OPT = 0x00010000;
        public const uint IGNORE_NON_ALPHA_WORD_OPT = 0x00020000;
        public const uint IGNORE_DOMAIN_NAME_OPT = 0x00040000;
        public const uint ALLOW_ACCENTED_CAPS_OPT = 0x00080000;
        public const uint IGNORE_HTML_MARKUPS_OPT = 0x00200000;
        public const uint BACKUP_LEX_OPT = 0x00400000;
        public const uint INCLUDE_AMPERSAND_OPT = 0x00800000;
        /// <summary>
        /// INCLUDE_SLASH_OPT is the highest bit named, 0x01000000. Keeping the options unsigned
        /// means none of them turns negative when combined or passed to the engine.
        /// </summary>
        public const uint INCLUDE_SLASH_OPT = 0x01000000;

        /// <summary>
        /// The members are distinct bits. The CheckCtrlBackground* wrappers take their options as a
        /// plain uint, so a combination such as MARK_COLOR | MARK_UNDERLINE (0x09) has to be cast,
        /// as (uint)(MARK_COLOR | MARK_UNDERLINE), before it is passed.
        /// </summary>
        public enum BackgroundOptions
        {
            MARK_COLOR = 0x00000001,
            MARK_BOLD = 0x00000002,
            MARK_ITALICS = 0x00000004,
            MARK_UNDERLINE = 0x00000008,
            CONTEXT_MENU = 0x00000010,
            CHECK_ALL = 0x00000020,
            MARK_STRIKETHROUGH = 0x00000040,
        }

        /* Character sets */

        public enum CharSets
        {
            /// <summary>
            /// SetCharSet takes and GetCharSet returns a plain int, so these members are cast in
            /// both directions; for example, (int)CharSets.UNICODE is 2.
            /// </summary>
            LATIN1 = 1,
            UNICODE = 2,
        }

        /* Languages */

        public enum Language
        {
            /// <summary>
            /// Each code packs two lowercase letters into one int, the first in the high byte. For
            /// example, ('a' &lt;&lt; 8) | 'm' = 0x616D.
            /// </summary>
            AFRIKAANS = (('a' << 0x08) | 'f'),
            /// <summary>
            /// CreateLex and CompressLexInit take the language as a short, so callers cast these
            /// members. Every code stays below 0x8000 (the largest, ANY, is 0x7878 = 30840), so the
            /// cast keeps the value intact. Each letter pair here is distinct.
            /// </summary>
            AMERICAN_ENGLISH = (('a' << 0x08) | 'm'),
            ARABIC = (('a' << 0x08) | 'r'),
            BYELORUSSIAN = (('b' << 0x08) | 'e'),
            BULGARIAN = (('b' << 0x08) | 'g'),
            BRITISH_ENGLISH = (('b' << 0x08) | 'r'),
            CANADIAN_ENGLISH = (('c' << 0x08) | 'a'),
            CZECH = (('c' << 0x08) | 's'),
            DANISH = (('d' << 0x08) | 'a'),
            DUTCH = (('d' << 0x08) | 'u'),
            GREEK = (('e' << 0x08) | 'l'),
            ESPERANTO = (('e' << 0x08) | 'o'),
            ESTONIAN = (('e' << 0x08) | 't'),
            BASQUE = (('e' << 0x08) | 'u'),
            FINNISH = (('f' << 0x08) | 'i'),
            FAROESE = (('f' << 0x08) | 'o'),
            FRENCH = (('f' << 0x08) | 'r'),
            GERMAN = (('g' << 0x08) | 'e'),
            GERMAN_NEW = (('g' << 0x08) | 'n'),
            GERMAN_OLD = (('g' << 0x08) | 'o'),
            CROATIAN = (('h' << 0x08) | 'r'),
            HUNGARIAN = (('h' << 0x08) | 'u'),
            ICELANDIC = (('i' << 0x08) | 's'),
            ITALIAN = (('i' << 0x08) | 't'),
            HEBREW = (('i' << 0x08) | 'w'),
            YIDDISH = (('j' << 0x08) | 'i'),
            GREENLANDIC = (('k' << 0x08) | 'l'),
            LITHUANIAN = (('l' << 0x08) | 't'),
            LATVIAN = (('l' << 0x08) | 'v'),
            MACEDONIAN = (('m' << 0x08) | 'k'),
            MALTESE = (('m' << 0x08) | 't'),
            NORWEGIAN_BOKMAL = (('n' << 0x08) | 'b'),
            NORWEGIAN_NYNORSK = (('n' << 0x08) | 'n'),
            PORTUGUESE_BRAZIL = (('p' << 0x08) | 'b'),
            POLISH = (('p' << 0x08) | 'l'),
            PORTUGUESE_IBERIAN = (('p' << 0x08) | 'o'),
            ROMANIC = (('r' << 0x08) | 'm'),
            ROMANIAN = (('r' << 0x08) | 'o'),
            RUSSIAN = (('r' << 0x08) | 'u'),
            CATALAN = (('s' << 0x08) | 'c'),
            SWAHILI = (('s' << 0x08) | 'i'),
            SLOVAK = (('s' << 0x08) | 'k'),
            SLOVENIAN = (('s' << 0x08) | 'l'),
            SPANISH = (('s' << 0x08) | 'p'),
            ALBANIAN = (('s' << 0x08) | 'q'),
            SERBIAN = (('s' << 0x08) | 'r'),
            SWEDISH = (('s' << 0x08) | 'w'),
            TURKISH = (('t' << 0x08) | 'u'),
            UKRAINIAN = (('u' << 0x08) | 'k'),
            /// <summary>
            /// ANY packs 'x' twice, giving 0x7878. No other member uses that pair, so it cannot
            /// collide with a named language.
            /// </summary>
            ANY = (('x' << 0x08) | 'x'),
        }

        /* Lexicon actions */

        public enum LexActions
        {
            /// <summary>
            /// The values are character codes; AddToLex sends them to the engine cast to short.
            /// </summary>
            AUTO_CHANGE = 'a',
            /// <summary>
            /// Upper- and lowercase letters are separate codes, so AUTO_CHANGE ('a', 0x61) and
            /// AUTO_CHANGE_PRESERVE_CASE ('A', 0x41) reach the engine as different actions. Each
            /// PRESERVE_CASE member is the uppercase form of its plain one.
            /// </summary>
            AUTO_CHANGE_PRESERVE_CASE = 'A',
            CONDITIONAL_CHANGE = 'c',
            CONDITIONAL_CHANGE_PRESERVE_CASE = 'C',
            EXCLUDE = 'e',
            IGNORE = 'i',
        }

        /* Lexicon format codes */

        public enum LexFormats
        {
            /// <summary>
            /// GetLexInfo returns the format as a short, so compare it with (short)LexFormats.TEXT
            /// or (short)LexFormats.COMPRESSED.
            /// </summary>
            COMPRESSED = 0,
            TEXT = 1,
        }

        #endregion

        /*
        ***************************************************************************
        ***  SpellApi (spell.h)
        ***************************************************************************
        */

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_AddToLex(
                short sid,
                short lexId,
                [MarshalAs(UnmanagedType.LPStr)]
                    string word,
                short action,
                [MarshalAs(UnmanagedType.LPStr)]
                    string otherWord
            );

        /// <summary>
        /// Each StringBuilder here is paired with a short size argument, which the wrapper fills
        /// from that builder's Capacity after growing it.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CheckBlock(
                short sid,
                short blkId,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder errWord,
                short errWordSz,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder otherWord,
                short otherWordSz
            );

        /// <summary>
        /// cursor is declared ref, so a position the engine writes is copied back into the caller's
        /// variable when the call returns.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CheckString(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    string str,
                ref int cursor,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder errWord,
                short errWordSz,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder otherWord,
                short otherWordSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CheckWord(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    string word,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder otherWord,
                short otherWordSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_ClearLex(
                short sid,
                short lexId
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CloseBlock(
                short sid,
                short blkId
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CloseLex(
                short sid,
                short lexId
            );

        /// <summary>
        /// Takes only the session id that OpenSession returned.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CloseSession(
                short sid
            );

        /// <summary>
        /// Declared void, so this call cannot report a status to the caller.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_CompressLexAbort(
                short sid
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CompressLexEnd(
                short sid
            );

        /// <summary>
        /// errLine is ref, so whatever line number the engine writes is visible to the caller after
        /// the call.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CompressLexFile(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    string fileName,
                ref uint errLine
            );

        /// <summary>
        /// langId is a short; callers pass a cast Language member.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CompressLexInit(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    string lexFileName,
                [MarshalAs(UnmanagedType.LPStr)]
                    string suffixFileName,
                short langId,
                ref uint errLine
            );

        /// <summary>
        /// Returns an int count, unlike most SpellApi calls, which return a short status.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_CountStringWords(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    string str
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CreateLex(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    string fileName,
                short lang
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_DelBlockText(
                short sid,
                short blkId,
                int numChars
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_DelBlockWord(
                short sid,
                short blkId,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder delText,
                short delTextSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_DelFromLex(
                short sid,
                short lexId,
                [MarshalAs(UnmanagedType.LPStr)]
                    string word
            );

        /// <summary>
        /// Takes no size argument, only the builder, a cursor and a character count.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_DelStringText(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder str,
                int cursor,
                int numChars
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_DelStringWord(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder str,
                int cursor,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder delText,
                int delTextSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_FindLexWord(
                short sid,
                short lexId,
                [MarshalAs(UnmanagedType.LPStr)]
                    string word,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder otherWord,
                short otherWordSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_GetBlock(
                short sid,
                short blkId,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder block,
                int blkSz
            );

        /// <summary>
        /// All four values are out parameters written by the engine. GetBlock reads only blkLen
        /// from them.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_GetBlockInfo(
                short sid,
                short blkId,
                out int blkLen,
                out int blkSz,
                out int curPos,
                out int wordCount
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_GetBlockWord(
                short sid,
                short blkId,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder word,
                short wordSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_GetCharSet();

        /// <summary>
        /// The buffer comes back as zero-separated words ending in an empty entry; GetLex parses
        /// that layout.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_GetLex(
                short sid,
                short lexId,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
                    byte[] lexBfr, 
                int lexBfrSz
            );

        /// <summary>
        /// GetLex uses the size written here to allocate its byte buffer, one byte larger.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_GetLexInfo(
                short sid,
                short lexId,
                out int size,
                out short format,
                out short lang
            );

        /// <summary>
        /// Returns the option value as a uint, the same type SetOption takes and returns.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern uint SSCE_GetOption(
                short sid,
                uint opt
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_GetStringWord(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    string str,
                int cursor,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder word,
                short wordSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_InsertBlockText(
                short sid,
                short blkId,
                [MarshalAs(UnmanagedType.LPStr)]
                    string text
            );

        /// <summary>
        /// strSz is the builder's capacity, which InsertStringText grows before the call.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_InsertStringText(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder str,
                int strSz,
                int cursor,
                [MarshalAs(UnmanagedType.LPStr)]
                    string text
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_NextBlockWord(
                short sid,
                short blkId
            );

        /// <summary>
        /// The builder is marshalled for the length of this call only. What happens when the engine
        /// is told not to copy the block is decided on the native side.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_OpenBlock(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder block,
                int blkLen,
                int blkSz,
                short copyBlock
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_OpenLex(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    string fileName,
                int memBudget
            );

        /// <summary>
        /// Takes no arguments. It returns the short id that every wrapper with a sid parameter
        /// passes back.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_OpenSession();

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_ReplaceBlockWord(
                short sid,
                short blkId,
                [MarshalAs(UnmanagedType.LPStr)]
                    string word
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_ReplaceStringWord(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder str,
                int strSz,
                int cursor,
                [MarshalAs(UnmanagedType.LPStr)]
                    string word
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetBlockCursor(
                short sid,
                short blkId,
                int cursor
            );

        /// <summary>
        /// Takes no session id, so the setting is not tied to any one sid.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_SetCharSet(
                int charSet
            );

        /// <summary>
        /// Takes no session id and returns nothing, so no status can be checked.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_SetDebugFile(
                [MarshalAs(UnmanagedType.LPStr)]
                    string debugFile
            );

        /// <summary>
        /// opt and val are both uint, matching the *_OPT constants.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern uint SSCE_SetOption(
                short sid,
                uint opt,
                uint val
            );

        /// <summary>
        /// Suggestions come back packed into suggBfr as zero-separated words, with one score per
        /// slot in scores.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_Suggest(
                short sid,
                [MarshalAs(UnmanagedType.LPStr)]
                    string word,
                short depth,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
                    byte[] suggBfr, 
                int suggBfrSz,
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
                    short[] scores,
                short scoreSz
            );

        /// <summary>
        /// Returns an int, which SyncLex passes straight through.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_SyncLex(
                short sid,
                short lexId
            );

        /// <summary>
        /// The size argument is a ushort, so the Version wrapper casts its capacity to ushort.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_Version(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder version,
                ushort versionSz
            );

        /*
        ***************************************************************************
        ***  SpellDlg (spelldlg.h)
        ***************************************************************************
        */

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_CheckBlockDlg(
                IntPtr parent,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder block,
                int blkLen,
                int blkSz,
                short showContext
            );

        /// <summary>
        /// Adds an instance handle and four template-name strings to the SSCE_CheckBlockDlg
        /// arguments.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_CheckBlockDlgTmplt(
                IntPtr parent,
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder block,
                int blkLen,
                int blkSz,
                short showContext,
                IntPtr clientInst,
                [MarshalAs(UnmanagedType.LPStr)]
                    string spellDlgTmpltName,
                [MarshalAs(UnmanagedType.LPStr)]
                    string lexDlgTmpltName,
                [MarshalAs(UnmanagedType.LPStr)]
                    string optDlgTmpltName,
                [MarshalAs(UnmanagedType.LPStr)]
                    string newLexDlgTmpltName
            );

        /// <summary>
        /// markColor is a uint color value, which the wrappers produce from a System.Drawing.Color.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CheckCtrlBackground(
                IntPtr ctrlWin,
                uint options,
                uint markColor
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_CheckCtrlBackgroundClear(
                IntPtr ctrlWin,
                uint options,
                uint markColor
            );

        /// <summary>
        /// Takes an x and y position as int, unlike SSCE_SetDialogOrigin, which takes shorts.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_CheckCtrlBackgroundMenu(
                IntPtr ctrlWin,
                int x,
                int y,
                uint options,
                uint markColor
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_CheckCtrlBackgroundNotify(
                IntPtr ctrlWin,
                uint options,
                uint markColor
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern int SSCE_CheckCtrlBackgroundRecheckAll(
                IntPtr ctrlWin,
                uint options,
                uint markColor
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CheckCtrlDlg(
                IntPtr parent,
                IntPtr ctrlWin,
                short selTextOnly
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_CheckCtrlDlgTmplt(
                IntPtr parent,
                IntPtr ctrlWin,
                short selTextOnly,
                IntPtr clientInst,
                [MarshalAs(UnmanagedType.LPStr)]
                    string spellDlgTmpltName,
                [MarshalAs(UnmanagedType.LPStr)]
                    string lexDlgTmpltName,
                [MarshalAs(UnmanagedType.LPStr)]
                    string optDlgTmpltName,
                [MarshalAs(UnmanagedType.LPStr)]
                    string newLexDlgTmpltName
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_EditLexDlg(
                IntPtr parent
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_EditLexDlgTmplt(
                IntPtr parent,
                IntPtr hInst,
                [MarshalAs(UnmanagedType.LPStr)]
                    string dlgTmpltName,
                [MarshalAs(UnmanagedType.LPStr)]
                    string newLexDlgTmptName
            );

        /// <summary>
        /// Takes no arguments; SSCE_SetAutoCorrect takes the matching short.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_GetAutoCorrect();

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetHelpFile(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder fileName,
                ushort fileNameSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetIniFile(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder fileName,
                ushort fileNameSz
            );

        /// <summary>
        /// Looks a lexicon up by file name and takes no session id.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_GetLexId(
                [MarshalAs(UnmanagedType.LPStr)]
                    string lexFileName
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetMainLexFiles(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder fileList,
                ushort fileListSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetMainLexPath(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder path,
                ushort pathSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_GetMinSuggestDepth();

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetRegTreeName(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder regTreeName,
                ushort regTreeNameSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetSelUserLexFile(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder fileName,
                ushort fileNameSz
            );

        /// <summary>
        /// The one dialog-group call that returns a short id of the kind the sid parameters
        /// elsewhere take.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_GetSid();

        /// <summary>
        /// The three counters are ref parameters, which the engine fills in place.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetStatistics(
                ref uint wordsChecked,
                ref uint wordsChanged,
                ref uint errorsDetected
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetStringTableName(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder tableName,
                ushort tableNameSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetUserLexFiles(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder fileList,
                ushort fileListSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_GetUserLexPath(
                [MarshalAs(UnmanagedType.LPStr)]
                    System.Text.StringBuilder path,
                ushort pathSz
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_OptionsDlg(
                IntPtr parent
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_OptionsDlgTmplt(
                IntPtr parent,
                IntPtr hInst,
                [MarshalAs(UnmanagedType.LPStr)]
                    string tmpltName
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_ResetLex();

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetAutoCorrect(
                short ac
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern void SSCE_SetDialogOrigin(
                short x,
                short y
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetHelpFile(
                [MarshalAs(UnmanagedType.LPStr)]
                    string helpFile
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetIniFile(
                [MarshalAs(UnmanagedType.LPStr)]
                    string iniFile
            );

        /// <summary>
        /// Takes a single int and returns a short status.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetKey(
                int key
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetMainLexFiles(
                [MarshalAs(UnmanagedType.LPStr)]
                    string fileList
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetMainLexPath(
                [MarshalAs(UnmanagedType.LPStr)]
                    string path
            );

        /// <summary>
        /// The depth is a short, the same type returned by SSCE_GetMinSuggestDepth.
        /// </summary>
        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetMinSuggestDepth(
                short depth
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetRegTreeName(
                [MarshalAs(UnmanagedType.LPStr)]
                    string regTreeName
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetSelUserLexFile(
                [MarshalAs(UnmanagedType.LPStr)]
                    string fileName
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetStringTableName(
                [MarshalAs(UnmanagedType.LPStr)]
                    string tableName
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetUserLexFiles(
                [MarshalAs(UnmanagedType.LPStr)]
                    string fileList
            );

        [DllImport("ssce5532.dll", CharSet = CharSet.Unicode)]
        static extern short SSCE_SetUserLexPath(
                [MarshalAs(UnmanagedType.LPStr)]
                    string path
            );

        /*
        ***************************************************************************
        ***  SpellingCheckerEngine Methods
        ***************************************************************************
        */

        public static short AddToLex(short sid,
                                     short lexId, 
                                     string word, 
                                     LexActions action,
                                     string otherWord)
        {
            // The cast sends the action's character code; for example,
            // LexActions.CONDITIONAL_CHANGE reaches the engine as 0x63. Both strings are passed
            // through unchanged, and the engine's short result is returned as is.
            return SSCE_AddToLex(sid, lexId, word, (short)action, otherWord);
        }

        /// <summary>
        /// The only results are the short status and whatever the engine writes into the two
        /// builders. Both builders must be non-null, because EnsureCapacity is called on them
        /// before the engine is reached.
        /// </summary>
        public static short CheckBlock(short sid,
                                       short blkId,
                                       ref System.Text.StringBuilder errWord,
                                       ref System.Text.StringBuilder otherWord)
        {
            // Both output buffers must hold at least one word of MAX_WORD_LEN characters plus its
            // terminator, which is why MAX_WORD_SZ is MAX_WORD_LEN + 1.
            errWord.EnsureCapacity(MAX_WORD_SZ);
            otherWord.EnsureCapacity(MAX_WORD_SZ);

            // The size passed is the builder's real capacity, which may be larger than
            // MAX_WORD_SZ; the cast to short only holds for capacities up to 32767.
            return SSCE_CheckBlock(sid, blkId, errWord, (short)errWord.Capacity, otherWord, (short)otherWord.Capacity);
        }

        /// <summary>
        /// The wrapper keeps no position of its own. A caller that checks a string in several calls
        /// must pass the same cursor variable each time, since that variable carries the position
        /// between calls.
        /// </summary>
        public static short CheckString(short sid,
                                        string str,
                                        ref int cursor,
                                        ref System.Text.StringBuilder errWord,
                                        ref System.Text.StringBuilder otherWord)
        {
            // Same buffer rule as CheckBlock: each output gets at least one full word plus
            // terminator.
            errWord.EnsureCapacity(MAX_WORD_SZ);
            otherWord.EnsureCapacity(MAX_WORD_SZ);

            // cursor is passed by reference so the engine can move it within str, letting the
            // caller resume checking from where the last call stopped.
            return SSCE_CheckString(sid, str, ref cursor, errWord, (short)errWord.Capacity, otherWord, (short)otherWord.Capacity);
        }

        /// <summary>
        /// Checks one word with no block or cursor. otherWord is the only output besides the
        /// status, and it must be non-null before the call.
        /// </summary>
        public static short CheckWord(short sid,
                                      string word,
                                      ref System.Text.StringBuilder otherWord)
        {
            // otherWord gets room for one full word plus terminator before the engine writes into
            // it.
            otherWord.EnsureCapacity(MAX_WORD_SZ);

            return SSCE_CheckWord(sid, word, otherWord, (short)otherWord.Capacity);
        }

        /// <summary>
        /// Forwards the session and lexicon ids unchanged and returns the engine's status.
        /// </summary>
        public static short ClearLex(short sid,
                                     short lexId)
        {
            return SSCE_ClearLex(sid, lexId);
        }

        public static short CloseBlock(short sid,
                                       short blkId)
        {
            // Forwards the ids unchanged; the block id is one that OpenBlock produced within the
            // same session.
            return SSCE_CloseBlock(sid, blkId);
        }

        public static short CloseLex(short sid,
                                     short lexId)
        {
            return SSCE_CloseLex(sid, lexId);
        }

        public static short CloseSession(short sid)
        {
            return SSCE_CloseSession(sid);
        }

        /// <summary>
        /// Returns nothing, because the native call is declared void.
        /// </summary>
        public static void CompressLexAbort(short sid)
        {
            SSCE_CompressLexAbort(sid);
        }

        public static short CompressLexEnd(short sid)
        {
            return SSCE_CompressLexEnd(sid);
        }

        /// <summary>
        /// ref requires errLine to be assigned before the call. Whatever the engine writes to it is
        /// seen by the caller afterward.
        /// </summary>
        public static short CompressLexFile(short sid, 
                                            string fileName,
                                            ref uint errLine)
        {
            return SSCE_CompressLexFile(sid, fileName, ref errLine);
        }

        /// <summary>
        /// langId takes a cast Language member. For example, (short)Language.AMERICAN_ENGLISH is
        /// 0x616D, which is 24941.
        /// </summary>
        public static short CompressLexInit(short sid, 
                                            string lexFileName,
                                            string suffixFileName, 
                                            short langId,
                                            ref uint errLine)
        {
            return SSCE_CompressLexInit(sid, lexFileName, suffixFileName, langId, ref errLine);
        }

        public static int CountStringWords(short sid,
                                           string str)
        {
            // Forwards the string unchanged and returns the engine's int count.
            return SSCE_CountStringWords(sid, str);
        }

        /// <summary>
        /// lang takes a cast Language member, the same way CompressLexInit's langId does.
        /// </summary>
        public static short CreateLex(short sid, 
                                      string fileName, 
                                      short lang)
        {
            return SSCE_CreateLex(sid, fileName, lang);
        }

        public static short DelBlockText(short sid,
                                         short blkId,
                                         int numChars)
        {
            // numChars is forwarded as an int with no range check here.
            return SSCE_DelBlockText(sid, blkId, numChars);
        }

        /// <summary>
        /// The engine writes the removed text into delText, which must be non-null. Its capacity is
        /// sent as a short, so the same 32767 limit as in CheckBlock applies.
        /// </summary>
        public static int DelBlockWord(short sid,
                                       short blkId,
                                       ref System.Text.StringBuilder delText)
        {
            // Room for a word, one more character, and a full word buffer: 80 + 1 + 81 = 162
            // characters.
            delText.EnsureCapacity(MAX_WORD_LEN + 1 + MAX_WORD_SZ);

            return SSCE_DelBlockWord(sid, blkId, delText, (short)delText.Capacity);
        }

        public static short DelFromLex(short sid,
                                       short lexId,
                                       string word)
        {
            // Forwards the word unchanged and returns the engine's status.
            return SSCE_DelFromLex(sid, lexId, word);
        }

        /// <summary>
        /// No capacity is ensured and no size is passed: the engine gets only the builder, the
        /// cursor and the character count.
        /// </summary>
        public static int DelStringText(short sid,
                                        ref System.Text.StringBuilder str,
                                        int cursor,
                                        int numChars)
        {
            return SSCE_DelStringText(sid, str, cursor, numChars);
        }

        /// <summary>
        /// cursor is passed by value, so unlike CheckString this call never updates the caller's
        /// position variable. Any new position can only come back through the int result.
        /// </summary>
        public static int DelStringWord(short sid,
                                        ref System.Text.StringBuilder str,
                                        int cursor,
                                        ref System.Text.StringBuilder delText)
        {
            // Same 162-character minimum as DelBlockWord. The capacity is passed as an int here,
            // with no cast to short.
            delText.EnsureCapacity(MAX_WORD_LEN + 1 + MAX_WORD_SZ);

            return SSCE_DelStringWord(sid, str, cursor, delText, delText.Capacity);
        }

        /// <summary>
        /// The result is the engine's status, and otherWord holds anything it writes for the
        /// looked-up word.
        /// </summary>
        public static short FindLexWord(short sid,
                                        short lexId,
                                        string word,
                                        ref System.Text.StringBuilder otherWord)
        {
            // otherWord gets room for one full word plus terminator before the lookup writes into
            // it.
            otherWord.EnsureCapacity(MAX_WORD_SZ);

            return SSCE_FindLexWord(sid, lexId, word, otherWord, (short)otherWord.Capacity);
        }

        /// <summary>
        /// The block's length is read fresh on every call, so text added or removed since the block
        /// was opened is allowed for. The builder must be non-null, and blkId must name a block
        /// open in sid.
        /// </summary>
        public static int GetBlock(short sid,
                                   short blkId,
                                   ref System.Text.StringBuilder block)
        {
            // Only blkLen is used here; the other values are required by the GetBlockInfo
            // signature.
            int blkLen, blkSz, curPos, wordCount;
            // The status of this call is not checked, so if blkId is not valid, blkLen is whatever
            // the engine leaves in it.
            GetBlockInfo(sid, blkId, out blkLen, out blkSz, out curPos, out wordCount);   // Get block length

            // Capacity is set to the text length plus a slot for the terminator, and that capacity
            // is what the engine is told it may write.
            block.EnsureCapacity(blkLen + 1);   // Provide string terminator

            // EnsureCapacity can leave Capacity above blkLen + 1; that larger value, not blkLen +
            // 1, is the size the engine receives.
            return SSCE_GetBlock(sid, blkId, block, block.Capacity);
        }

        public static short GetBlockInfo(short sid,
                                         short blkId,
                                         out int blkLen,
                                         out int blkSz,
                                         out int curPos,
                                         out int wordCount)
        {
            // The four out values come straight from the engine with no check here.
            return SSCE_GetBlockInfo(sid, blkId, out blkLen, out blkSz, out curPos, out wordCount);
        }

        public static short GetBlockWord(short sid,
                                         short blkId,
                                         ref System.Text.StringBuilder word)
        {
            // The word buffer gets room for one word plus terminator; its actual capacity is what
            // goes to the engine.
            word.EnsureCapacity(MAX_WORD_SZ);

            // Returns the engine's status; the word itself is read from the builder after the
            // call.
            return SSCE_GetBlockWord(sid, blkId, word, (short)word.Capacity);
        }

        /// <summary>
        /// Compare the result with the CharSets members cast to int.
        /// </summary>
        public static int GetCharSet()
        {
            return SSCE_GetCharSet();
        }

        /// <summary>
        /// Sizes a byte buffer from GetLexInfo, fills it with SSCE_GetLex, counts the packed
        /// entries, then allocates words at exactly that count and copies them with
        /// bfrToStringArray. Because both loops stop on the same conditions, the count and the copy
        /// always agree.
        /// </summary>
        public static int GetLex(short sid,
                                 short lexId,
                                 out string[] words)
        {
            int size;
            short format, lang;
            // The status returned by GetLexInfo is ignored, so on failure size holds whatever the
            // engine wrote and that value alone decides the buffer length.
            GetLexInfo(sid, lexId, out size, out format, out lang);    // get required buffer capacity
            
            // One byte beyond the reported size keeps a zero byte at the end even if the engine
            // fills every byte it was given, so both scan loops below stop inside the array.
            byte[] lexBfr = new byte[size + 1];
            // lexBfr.Length, which is size + 1, is the size the engine is given. If the engine
            // writes nothing, every byte keeps the zero it was created with, so the count below is
            // 0 and words is an empty array.
            int cnt = SSCE_GetLex(sid, lexId, lexBfr, lexBfr.Length);

            int wordCnt = 0;
            int i = 0, j;

            // Counts the entries first so the array can be sized exactly. For a buffer holding
            // "abc\0de\0\0" the loop counts two words and stops at the empty entry at index 7.
            while (i < lexBfr.Length && lexBfr[i] != '\0')
            {  
                // The loop body is empty: the loop only moves j to the zero byte ending this
                // entry, or to lexBfr.Length when no zero byte follows.
                for (j = i; j < lexBfr.Length && lexBfr[j] != '\0'; j++)
                {}

                wordCnt++;
                // Jumps past the terminator of the word just counted; j is never past
                // lexBfr.Length, so the while test guards the next read.
                i = j + 1;
            }

            // The array is sized exactly to the counted entries, so bfrToStringArray fills every
            // slot, and its padding loop does nothing for this caller.
            words = new string[wordCnt];
            bfrToStringArray(lexBfr, ref words);

            // Returns the engine's result from SSCE_GetLex, not the word count; the word count is
            // words.Length.
            return cnt;
        }

        public static short GetLexInfo(short sid,
                                       short lexId,
                                       out int size,
                                       out short format,
                                       out short lang)
        {
            // Returns the engine's status. GetLex ignores this status and uses only size.
            return SSCE_GetLexInfo(sid, lexId, out size, out format, out lang);
        }

        public static uint GetOption(short sid,
                                     uint opt)
        {
            // opt is passed as given, so one *_OPT constant selects the value returned.
            return SSCE_GetOption(sid, opt);
        }

        public static int GetStringWord(short sid,
                                        string str,
                                        int cursor,
                                        ref System.Text.StringBuilder word)
        {
            // Same single-word buffer rule as GetBlockWord.
            word.EnsureCapacity(MAX_WORD_SZ);

            // cursor is passed by value, so the caller's position variable is never changed by
            // this call.
            return SSCE_GetStringWord(sid, str, cursor, word, (short)word.Capacity);
        }

        public static short InsertBlockText(short sid,
                                            short blkId,
                                            string text)
        {
            // The text is forwarded unchanged; the engine edits its own copy of the block.
            return SSCE_InsertBlockText(sid, blkId, text);
        }

        /// <summary>
        /// Grows str to fit the current text, the inserted text and one terminator. For example,
        /// Length 20 and text.Length 5 give a capacity of at least 26. A null text throws before
        /// the engine is reached, because text.Length is read first.
        /// </summary>
        public static int InsertStringText(short sid,
                                           ref System.Text.StringBuilder str,
                                           int cursor,
                                           string text)
        {
            // Ensure string capacity
            str.EnsureCapacity(str.Length + text.Length + 1);

            // The engine edits str in place, bounded by the capacity passed here.
            return SSCE_InsertStringText(sid, str, str.Capacity, cursor, text);
        }

        public static short NextBlockWord(short sid,
                                          short blkId)
        {
            // Returns the engine's short status for the block unchanged.
            return SSCE_NextBlockWord(sid, blkId);
        }

        /// <summary>
        /// blkLen and blkSz are forwarded as given, not read from the builder, so the caller must
        /// supply values that fit the builder's text and capacity.
        /// </summary>
        public static short OpenBlock(short sid,
                                      ref System.Text.StringBuilder block,
                                      int blkLen,
                                      int blkSz,
                                      short copyBlock)
        {
            // The builder is marshalled for the length of the call only, so the engine is always
            // told to keep its own copy of the block.
            return SSCE_OpenBlock(sid, block, blkLen, blkSz, 1);
        }

        /// <summary>
        /// memBudget is forwarded as an int with no check here.
        /// </summary>
        public static short OpenLex(short sid,
                                    string fileName,
                                    int memBudget)
        {
            return SSCE_OpenLex(sid, fileName, memBudget);
        }

        public static short OpenSession()
        {
            return SSCE_OpenSession();
        }

        public static short ReplaceBlockWord(short sid,
                                             short blkId,
                                             string word)
        {
            // Returns the engine's status; the block's word is replaced on the engine side.
            return SSCE_ReplaceBlockWord(sid, blkId, word);
        }

        /// <summary>
        /// str is edited in place by the engine, and cursor is passed by value, so the caller's
        /// position variable stays unchanged.
        /// </summary>
        public static int ReplaceStringWord(short sid,
                                            ref System.Text.StringBuilder str,
                                            int cursor,
                                            string word)
        {
            // Unlike InsertStringText, nothing grows str here. If the replacement is longer than
            // the old word, the builder's current capacity alone limits how much the engine may
            // write.
            return SSCE_ReplaceStringWord(sid, str, str.Capacity, cursor, word);
        }

        public static short SetBlockCursor(short sid,
                                           short blkId,
                                           int cursor)
        {
            // cursor is an int position within the block, forwarded as given.
            return SSCE_SetBlockCursor(sid, blkId, cursor);
        }

        /// <summary>
        /// Takes a CharSets member cast to int; for example, CharSets.LATIN1 is 1.
        /// </summary>
        public static int SetCharSet(int charSet)
        {
            return SSCE_SetCharSet(charSet);
        }

        public static void SetDebugFile(string debugFile)
        {
            SSCE_SetDebugFile(debugFile);
        }

        /// <summary>
        /// Both arguments are uint, so any *_OPT constant can be passed with no cast. The uint
        /// returned comes straight from the engine.
        /// </summary>
        public static uint SetOption(short sid,
                                     uint opt,
                                     uint val)
        {
            return SSCE_SetOption(sid, opt, val);
        }

        /// <summary>
        /// The buffer and both output arrays are all sized from nSuggestions. With 0, the arrays
        /// are empty and the buffer is one byte. A negative count makes the byte array allocation
        /// throw OverflowException, and the short cast of the count holds only up to 32767.
        /// </summary>
        public static short Suggest(short sid,
                                    string word,
                                    short depth,
                                    out string[] suggestions,
                                    out short[] scores,
                                    int nSuggestions)
        {
            // Gives every requested suggestion a full MAX_WORD_SZ slot plus one closing zero byte.
            // For nSuggestions = 10 that is 10 * 81 + 1 = 811 bytes.
            byte[] suggBfr = new byte[nSuggestions * MAX_WORD_SZ + 1];

            scores = new short[nSuggestions];
            // Both arrays are created before the native call, so even on an error result the
            // caller gets arrays of length nSuggestions.
            suggestions = new string[nSuggestions];

            // The scores array and its count use the same nSuggestions, so each score lines up by
            // index with one suggestion slot.
            short retVal = SSCE_Suggest(sid, word, depth, suggBfr, suggBfr.Length, scores, (short)nSuggestions);

            // A negative result is one of the *_ERR codes; in that case the suggestions array
            // keeps its null elements and is never filled with empty strings.
            if (retVal >= 0)
            {
                // Slots beyond the words the engine wrote become empty strings. For example, 10
                // slots with 3 words yield the 3 words followed by 7 "" entries.
                bfrToStringArray(suggBfr, ref suggestions);
            }

            return retVal;
        }

        public static int SyncLex(short sid,
                                  short lexId)
        {
            // Returns the engine's int result unchanged.
            return SSCE_SyncLex(sid, lexId);
        }

        public static void Version(ref System.Text.StringBuilder version)
        {
            // Gives the version text a minimum of 32 characters; the ushort cast sends the real
            // capacity.
            version.EnsureCapacity(32);

            // Returns nothing; the version text is read from the builder after the call.
            SSCE_Version(version, (ushort)version.Capacity);
        }

        /// <summary>
        /// For a block with Length 40 and Capacity 64, the dialog receives 40 as blkLen and 64 as
        /// blkSz, so it can write up to 64 characters back into the builder.
        /// </summary>
        public static int CheckBlockDlg(IntPtr parent,
                                        ref System.Text.StringBuilder block,
                                        bool showContext)
        {
            // Length is the text to check and Capacity is the room the dialog has to grow the text
            // through corrections; a bool becomes the 0/1 short the engine expects.
            return SSCE_CheckBlockDlg(parent, block, block.Length, block.Capacity, (short)(showContext ? 1 : 0));
        }

        /// <summary>
        /// clientInst and the four template names are forwarded unchanged.
        /// </summary>
        public static int CheckBlockDlgTmplt(IntPtr parent,
                                             ref System.Text.StringBuilder block,
                                             bool showContext,
                                             IntPtr clientInst,
                                             string spellDlgTmpltName,
                                             string lexDlgTmpltName,
                                             string optDlgTmpltName,
                                             string newLexDlgTmpltName)
        {
            // Same length, capacity and flag rules as CheckBlockDlg, plus the template names for
            // the dialogs.
            return SSCE_CheckBlockDlgTmplt(parent, block, block.Length, block.Capacity, (short)(showContext ? 1 : 0), clientInst, spellDlgTmpltName, lexDlgTmpltName, optDlgTmpltName, newLexDlgTmpltName);
        }

        public static short CheckCtrlBackground(IntPtr ctrlWin,
                                                uint options,
                                                System.Drawing.Color markColor)
        {
            // ToWin32 turns the Color into a Win32 COLORREF with 0x00BBGGRR layout, and alpha is
            // dropped. For example, Color.Red becomes 0x000000FF.
            return SSCE_CheckCtrlBackground(ctrlWin, options, (uint)System.Drawing.ColorTranslator.ToWin32(markColor));
        }

        /// <summary>
        /// Uses the same color conversion as CheckCtrlBackground; for example, Color.Blue becomes
        /// 0x00FF0000.
        /// </summary>
        public static int CheckCtrlBackgroundClear(IntPtr ctrlWin,
                                                   uint options,
                                                   System.Drawing.Color markColor)
        {
            return SSCE_CheckCtrlBackgroundClear(ctrlWin, options, (uint)System.Drawing.ColorTranslator.ToWin32(markColor));
        }

        /// <summary>
        /// x and y are forwarded unchanged with the converted color.
        /// </summary>
        public static int CheckCtrlBackgroundMenu(IntPtr ctrlWin,
                                                  int x,
                                                  int y,
                                                  uint options,
                                                  System.Drawing.Color markColor)
        {
            return SSCE_CheckCtrlBackgroundMenu(ctrlWin, x, y, options, (uint)System.Drawing.ColorTranslator.ToWin32(markColor));
        }

        /// <summary>
        /// Sends the same options and color conversion as the other background calls.
        /// </summary>
        public static int CheckCtrlBackgroundNotify(IntPtr ctrlWin,
                                                    uint options,
                                                    System.Drawing.Color markColor)
        {
            return SSCE_CheckCtrlBackgroundNotify(ctrlWin, options, (uint)System.Drawing.ColorTranslator.ToWin32(markColor));
        }

        /// <summary>
        /// Uses the same color conversion, so one Color gives the same value across all the
        /// background wrappers.
        /// </summary>
        public static int CheckCtrlBackgroundRecheckAll(IntPtr ctrlWin,
                                                        uint options,
                                                        System.Drawing.Color markColor)
        {
            return SSCE_CheckCtrlBackgroundRecheckAll(ctrlWin, options, (uint)System.Drawing.ColorTranslator.ToWin32(markColor));
        }

        public static short CheckCtrlDlg(IntPtr parent,
                                         IntPtr ctrlWin,
                                         bool selTextOnly)
        {
            // The bool becomes the 0/1 short the native call takes.
            return SSCE_CheckCtrlDlg(parent, ctrlWin, (short)(selTextOnly ? 1 : 0));
        }

        /// <summary>
        /// selTextOnly is turned into 0 or 1 the same way CheckCtrlDlg does it; the handles and
        /// template names are forwarded unchanged.
        /// </summary>
        public static short CheckCtrlDlgTmplt(IntPtr parent,
                                              IntPtr ctrlWin,
                                              bool selTextOnly,
                                              IntPtr clientInst,
                                              string spellDlgTmpltName,
                                              string lexDlgTmpltName,
                                              string optDlgTmpltName,
                                              string newLexDlgTmpltName)
        {
            return SSCE_CheckCtrlDlgTmplt(parent, ctrlWin, (short)(selTextOnly ? 1 : 0), clientInst, spellDlgTmpltName, lexDlgTmpltName, optDlgTmpltName, newLexDlgTmpltName);
        }

        public static short EditLexDlg(IntPtr parent)
        {
            // Takes only the parent window handle and returns the dialog's status.
            return SSCE_EditLexDlg(parent);
        }

        public static short EditLexDlgTmplt(IntPtr parent,
                                            IntPtr hInst,
                                            string dlgTmpltName,
                                            string newLexDlgTmpltName)
        {
            // hInst and both template names are forwarded unchanged.
            return SSCE_EditLexDlgTmplt(parent, hInst, dlgTmpltName, newLexDlgTmpltName);
        }

        public static short GetAutoCorrect()
        {
            // Returns the short that SetAutoCorrect takes, so the two can save and restore the
            // setting.
            return SSCE_GetAutoCorrect();
        }

        public static void GetHelpFile(ref System.Text.StringBuilder fileName)
        {
            // Each Get*File/Path wrapper sets a minimum capacity and passes the real capacity as a
            // ushort, so that size must stay at or below 65535.
            fileName.EnsureCapacity(256);

            SSCE_GetHelpFile(fileName, (ushort)fileName.Capacity);
        }

        public static void GetIniFile(ref System.Text.StringBuilder fileName)
        {
            // Uses 512 characters, twice the 256 that the other single-file and path getters use.
            fileName.EnsureCapacity(512);

            SSCE_GetIniFile(fileName, (ushort)fileName.Capacity);
        }

        public static short GetLexId(string lexFileName)
        {
            // Takes a file name and no session id, like the other dialog-group calls.
            return SSCE_GetLexId(lexFileName);
        }

        public static void GetMainLexFiles(ref System.Text.StringBuilder fileList)
        {
            // File lists get more room, 1024 characters, than single paths, since several names
            // come back in one string.
            fileList.EnsureCapacity(1024);

            SSCE_GetMainLexFiles(fileList, (ushort)fileList.Capacity);
        }

        public static void GetMainLexPath(ref System.Text.StringBuilder path)
        {
            // Uses the same 256-character minimum and ushort size as GetHelpFile.
            path.EnsureCapacity(256);

            SSCE_GetMainLexPath(path, (ushort)path.Capacity);
        }

        public static short GetMinSuggestDepth()
        {
            // Returns the short that SetMinSuggestDepth takes.
            return SSCE_GetMinSuggestDepth();
        }

        public static void GetRegTreeName(ref System.Text.StringBuilder regTreeName)
        {
            // Uses the same 256-character minimum and ushort size as the other single-value
            // getters.
            regTreeName.EnsureCapacity(256);

            SSCE_GetRegTreeName(regTreeName, (ushort)regTreeName.Capacity);
        }

        public static void GetSelUserLexFile(ref System.Text.StringBuilder fileName)
        {
            fileName.EnsureCapacity(256);

            SSCE_GetSelUserLexFile(fileName, (ushort)fileName.Capacity);
        }

        public static short GetSid()
        {
            // Forwards to the engine and returns its short id with no check.
            return SSCE_GetSid();
        }

        /// <summary>
        /// ref requires all three counters to be assigned before the call; the engine's values are
        /// then read from the same variables.
        /// </summary>
        public static void GetStatistics(ref uint wordsChecked,
                                         ref uint wordsChanged,
                                         ref uint errorsDetected)
        {
            SSCE_GetStatistics(ref wordsChecked, ref wordsChanged, ref errorsDetected);
        }

        public static void GetStringTableName(ref System.Text.StringBuilder tableName)
        {
            tableName.EnsureCapacity(256);

            SSCE_GetStringTableName(tableName, (ushort)tableName.Capacity);
        }

        public static void GetUserLexFiles(ref System.Text.StringBuilder fileList)
        {
            // Uses the same 1024-character minimum as GetMainLexFiles.
            fileList.EnsureCapacity(1024);

            SSCE_GetUserLexFiles(fileList, (ushort)fileList.Capacity);
        }

        public static void GetUserLexPath(ref System.Text.StringBuilder path)
        {
            // Uses a 256-character minimum, the same as GetMainLexPath.
            path.EnsureCapacity(256);

            SSCE_GetUserLexPath(path, (ushort)path.Capacity);
        }

        public static short OptionsDlg(IntPtr parent)
        {
            // Takes only the parent handle and returns the dialog's status.
            return SSCE_OptionsDlg(parent);
        }

        public static short OptionsDlgTmplt(IntPtr parent,
                                            IntPtr hInst,
                                            string tmpltName)
        {
            return SSCE_OptionsDlgTmplt(parent, hInst, tmpltName);
        }

        public static short ResetLex()
        {
            return SSCE_ResetLex();
        }

        public static short SetAutoCorrect(short ac)
        {
            // Takes a short, not a bool, so unlike the dialog wrappers no 0/1 conversion happens
            // here.
            return SSCE_SetAutoCorrect(ac);
        }

        public static void SetDialogOrigin(short x,
                                           short y)
        {
            // x and y are shorts here, while CheckCtrlBackgroundMenu takes its position as ints.
            SSCE_SetDialogOrigin(x, y);
        }

        public static short SetHelpFile(string helpFile)
        {
            return SSCE_SetHelpFile(helpFile);
        }

        public static short SetIniFile(string iniFile)
        {
            return SSCE_SetIniFile(iniFile);
        }

        public static short SetKey(int key)
        {
            // The int is forwarded unchanged and the engine's status is returned.
            return SSCE_SetKey(key);
        }

        public static short SetMainLexFiles(string fileList)
        {
            // The whole list is passed as one string; GetMainLexFiles is its reading counterpart.
            return SSCE_SetMainLexFiles(fileList);
        }

        public static short SetMainLexPath(string path)
        {
            // The path is forwarded unchanged.
            return SSCE_SetMainLexPath(path);
        }

        public static short SetMinSuggestDepth(short depth)
        {
            // Takes the same short type that GetMinSuggestDepth returns.
            return SSCE_SetMinSuggestDepth(depth);
        }

        public static short SetRegTreeName(string regTreeName)
        {
            return SSCE_SetRegTreeName(regTreeName);
        }

        public static short SetSelUserLexFile(string fileName)
        {
            // The file name is forwarded unchanged.
            return SSCE_SetSelUserLexFile(fileName);
        }

        public static short SetStringTableName(string tableName)
        {
            return SSCE_SetStringTableName(tableName);
        }

        public static short SetUserLexFiles(string fileList)
        {
            // The whole list is passed as one string; GetUserLexFiles reads it back.
            return SSCE_SetUserLexFiles(fileList);
        }

        public static short SetUserLexPath(string path)
        {
            // The path is forwarded unchanged and the engine's status is returned.
            return SSCE_SetUserLexPath(path);
        }

        /* 
        ** Copies a null-separated byte buffer containing a list of strings into a string array.
        ** 
        **  bfr:       bytes buffer containing null-separated strings
        **  strArray:  string array destination
        */

        private static void bfrToStringArray(byte[] bfr, ref string[] strArray)
        {
            // i counts entries written into strArray, and k walks bfr. Both start at zero and only
            // move forward.
            int i = 0, k = 0;
            // Holds one entry at a time; no entry is longer than the buffer itself.
            char[] c = new char[bfr.Length];

            // Walks the buffer as a run of zero-terminated entries; a zero byte at the start of an
            // entry (an empty entry or the final extra terminator) ends the list, so nothing after
            // an empty entry is ever read.
            while (k < bfr.Length && bfr[k] != '\0') 
            {
                // Stops once the destination array is full; any further entries in the buffer are
                // dropped, and the remaining slots are not reset because the method returns early.
                if (i >= strArray.Length)
                    return;

                // Get string terminator
                // j keeps where the current entry starts, so k - j is both the write index into c
                // and the length of the entry.
                int j;
                // Copying stops at the next zero byte or at bfr.Length, whichever comes first, so
                // an entry with no terminator still ends inside the buffer.
                for (j = k; k < bfr.Length && bfr[k] != '\0'; k++)
                {
                    // Each byte is widened straight to a char, so only single-byte values map one
                    // to one.
                    c[k - j] = (char)bfr[k];
                }
                // For example, if an entry's bytes start at j = 4 and the loop stops at k = 6, the
                // string is built from two characters, c[0] and c[1].
                strArray[i++] = new string(c, 0, k - j);
                // Steps over the zero byte that ended this entry, so the next pass starts at the
                // first byte of the following entry.
                k++;
            }

            // Initialize remaining strings
            while (i < strArray.Length)
            {
                // Slots with no matching entry in the buffer get an empty string, not null, so
                // callers can read every element without a null check.
                strArray[i] = "";
                i++;
            }
        }
    }
}
