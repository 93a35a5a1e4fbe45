/*
 * Holds what is recorded for one file: its full path, whether it was locked, its last write time,
 * its size and how many seconds it was blocked. The constructor stores each argument unchanged,
 * and each property reads or replaces its field with no checks.
 */
using System;
using System.IO;

namespace SOLVETRA.IO {

	public class ProcessedFile {

		/// <summary>Cely Path a jmeno souboru</summary>
		private string path;
		/// <summary>Zda byl zamknut</summary>
		private bool blocked;
		/// <summary>Cas posledniho zapisu do souboru</summary>
		private DateTime dateTime;
		/// <summary>Velikost souboru</summary>
		private long fileSize;
		/// <summary>Doba zablokovani v sekundach</summary>
		private int blockedSeconds;

		/// <summary>
		/// No argument is validated, so a null path or a negative size or second count is kept as
		/// given.
		/// </summary>
		public ProcessedFile(string path, bool blocked, DateTime dateTime, long fileSize, int blockedSeconds) {

			this.path				= path;
			this.blocked			= blocked;
			this.dateTime			= dateTime;
			this.fileSize			= fileSize;
			this.blockedSeconds		= blockedSeconds;

		}

		#region Properties

		public string Path {
			get { return path; }
			set { path = value; }
		}

		public bool Blocked {
			get { return blocked; }
			set { blocked = value; }
		}

		public DateTime DateTime {
			get { return dateTime; }
			set { dateTime = value; }
		}

		public long FileSize {
			get { return fileSize; }
			set { fileSize = value; }
		}

		/// <summary>
		/// BlockedSeconds is separate from Blocked, and setting one never changes the other.
		/// </summary>
		public int BlockedSeconds {
			get { return blockedSeconds; }
			set { blockedSeconds = value; }
		}

		#endregion

	}

}
