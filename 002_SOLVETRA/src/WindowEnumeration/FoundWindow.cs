/*
 * Holds one window search: the criteria (title, class name and index, process, matching flags) as
 * settable properties, and the outcome as a handle in Window plus a FoundWindows list. A zero
 * handle means no window, so callers check IsValid before the action methods. Those methods pass
 * Window on to SOLVETRA.IPC.Access.
 */
using System;
using System.Collections.Generic;

namespace SOLVETRA.WindowEnumeration
{
	public class FoundWindow
	{
		private IntPtr window = IntPtr.Zero;
		private string windowTitle;
		/// <summary>
		/// -1 is the field default, but the only constructor replaces it with the given id.
		/// </summary>
		private int searchID = -1;

		/// <summary>
		/// Starts empty while classNameToFind starts null, so code that tests whether a criterion
		/// is unset must treat the two differently.
		/// </summary>
		private string windowTitleToFind = string.Empty;
		private int windowTitleIndexToFind;
		/// <summary>
		/// The Cur fields are plain counters beside the target indexes; nothing in this class
		/// advances or resets them.
		/// </summary>
		private int windowTitleIndexToFindCur = 0;
		private string classNameToFind;
		private int classIndexToFind;
		private int classIndexToFindCur;
		private int processToFind;
		private bool doTitleBeginMatch;
		private bool doTitleContainingMatch;
		private bool findAllWindows;
		private bool terminateSpaces;

		/// <summary>
		/// Starts as an empty list shared by reference through the property; the setter replaces
		/// it, so a caller holding the old list no longer sees additions.
		/// </summary>
		private List<IntPtr> foundWindows = new List<IntPtr>();

		public FoundWindow(int id)
		{
			this.SearchID = id;
		}

		/// <summary>
		/// Window handle (hwnd) for the requested window.
		/// </summary>
		public IntPtr Window
		{
			get { return this.window; }
			set { this.window = value; }
		}

		public string WindowTitle
		{
			get { return this.windowTitle; }
			set { this.windowTitle = value; }
		}

		public int SearchID
		{
			get { return this.searchID; }
			set { this.searchID = value; }
		}

		public string WindowTitleToFind {
			get { return this.windowTitleToFind; }
			set { this.windowTitleToFind = value; }
		}

		public int WindowTitleIndexToFind
		{

			get { return this.windowTitleIndexToFind; }
			set { this.windowTitleIndexToFind = value; }
			
		}

		public int WindowTitleIndexToFindCur
		{
			get { return this.windowTitleIndexToFindCur; }
			set { this.windowTitleIndexToFindCur = value; }
		}

		public string ClassNameToFind
		{

			get { return this.classNameToFind; }
			set { this.classNameToFind = value; }
			
		}

		public int ClassIndexToFind
		{

			get { return this.classIndexToFind; }
			set { this.classIndexToFind = value; }
			
		}

		public int ClassIndexToFindCur
		{
			get { return this.classIndexToFindCur; }
			set { this.classIndexToFindCur = value; }
		}

		public int ProcessToFind {
			get { return this.processToFind; }
			set { this.processToFind = value; }
		}
		
		public bool DoTitleBeginMatch
		{
			get { return this.doTitleBeginMatch; }
			set { this.doTitleBeginMatch = value; }
		}

		public bool DoTitleContainingMatch {

			get { return this.doTitleContainingMatch; }
			set { this.doTitleContainingMatch = value; }
			
		}


		public bool FindAllWindows {

			get { return this.findAllWindows; }
			set { this.findAllWindows = value; }
			
		}

		public bool TerminateSpaces {

			get { return this.terminateSpaces; }
			set { this.terminateSpaces = value; }
			
		}

		public List<IntPtr> FoundWindows {

			get { return this.foundWindows; }
			set { this.foundWindows = value; }
			
		}

		/// <summary>
		/// Checks wether the window could has been found successfully or not. The request for window data of an invalid window by calling GetWindowTitle generates an
		/// exception.
		/// </summary>
		/// <returns></returns>
		public bool IsValid()
		{
			return this.Window != IntPtr.Zero;
		}


		public bool IsVisible() {
			return SOLVETRA.IPC.Access.Visible(this.Window);
		}

		public void CloseByClick() {
			SOLVETRA.IPC.Access.CloseByClick(this.Window);
		}

		public string GetWindowText() {
			return SOLVETRA.IPC.Access.GetWindowTextAsString(this.Window);
		}

		public void ClickControl(bool setForeground, int sleepAfterClick) {
			SOLVETRA.IPC.Access.ClickControl(this.Window, setForeground, sleepAfterClick);
		}

		/// <summary>
		/// Brings the window to the foreground and passes 500 as sleepAfterClick.
		/// </summary>
		public void ClickControl() {
			this.ClickControl(true, 500);
		}
	}
}
