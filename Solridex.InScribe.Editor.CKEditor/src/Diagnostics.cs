/*
 * Reads diagnostic switches and settings from the per-user InScribe registry key. The static
 * constructor loads three trace flags once, each set when its registry value converts to an
 * integer above zero. GetRegValue does the lookup and conversion for these flags and for other
 * callers. Calls to Log are compiled only into DEBUG builds.
 */
namespace Solridex.InScribe.Editor.CKEditor {
	using System;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Automation.Peers;
	using Microsoft.Win32;

	internal static class Diagnostics {
		/**
		 * InScribe registry key
		 */
		public const string INSCRIBE_KEY = @"HKEY_CURRENT_USER\Software\Solridex\InScribe\v6.0";

		public const string LANDING_URL_REGVALUE_NAME = "ReleaseEditorLandingPage";


		[Conditional("DEBUG")]
		public static void Log(
			string message = null,
			[CallerFilePath] string fileName = null,
			[CallerLineNumber] int lineNumber = 0,
			[CallerMemberName] string memberName = null) {
			string.Format("{0}({1}): {2}, thread {3}: {4}",
				fileName, lineNumber, memberName, Thread.CurrentThread.ManagedThreadId, message ?? string.Empty);

		}


		public static bool DebugPrintEnabled { get; private set; }
		public static bool ContentTraceEnabled { get; private set; }
		public static bool SpellcheckTraceEnabled { get; private set; }

		public static bool IsDebugBuild {
			get {
				return false;
			}
		}

		static Diagnostics() {
			DebugPrintEnabled = GetRegValue<int>("DebugOutput", 0) > 0;
			ContentTraceEnabled = GetRegValue<int>("ContentTrace", 0) > 0;
			SpellcheckTraceEnabled = GetRegValue<int>("SpellcheckTraceEnabled", 0) > 0;
		}

		/// <summary>
		/// Returns defValue when the key is missing, because GetValue then yields null, or when the
		/// conversion fails; for example, a stored "abc" read as int raises FormatException and
		/// gives back defValue.
		/// </summary>
		public static T GetRegValue<T>(string name, T defValue = default(T)) {
			object regValue =
				(Registry.GetValue(INSCRIBE_KEY, name, defValue) ?? defValue);

			try {
				return (T)Convert.ChangeType(regValue, typeof(T));
			} catch (InvalidCastException) {
				return defValue;
			} catch (FormatException) {
				return defValue;
			} catch (OverflowException) {
				return defValue;
			}
		}
	}
}
