/*
 * Finds native windows by title, class name, owning process or child-window text through the Win32
 * EnumWindows and EnumChildWindows callbacks. Each public finder takes the shared lock and builds
 * a FoundWindow search record with a fresh id from GetNextID. It adds the record to the static
 * foundWindows list, starts an enumeration with the id as the callback parameter, then removes the
 * record and returns it or its handle list. The static callbacks find the record by id with
 * GetFoundWindow, test each window against its settings and store hits in it; returning 0 stops
 * the enumeration and 1 lets it continue. Top-level title matches are also appended to
 * foundWindowExObjects, which GetFoundWindowEx searches. All state is static, so every instance
 * shares it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using SOLVETRA.Win32;
using SOLVETRA.Debug;

namespace SOLVETRA.WindowEnumeration
{
	public class Enumeration{
	
		/// <summary>
		/// Counter for search ids. GetNextID returns its current value and then increments it, so
		/// ids start at 0 and WindowID reports the id that will be issued next.
		/// </summary>
		static int windowID = 0;
		/// <summary>
		/// Searches in progress. A finder adds its record before enumerating and removes it
		/// afterwards, because the callbacks can reach the record only by the id passed through
		/// EnumWindows.
		/// </summary>
		static List<FoundWindow> foundWindows = new List<FoundWindow>();
		/// <summary>
		/// Handle and title entries for windows matched by EnumToplevelWindows.
		/// FindAllWindowsThatStartWith, FindAllWindowsThatContain and
		/// FindAllWindowsInProcessThatStartsWith replace it with an empty list first; the other
		/// title finders only append to it.
		/// </summary>
		static List<FoundWindowEx> foundWindowExObjects = new List<FoundWindowEx>();
		/// <summary>
		/// Every finder locks on this object so searches do not interleave on the static lists. C#
		/// locks are reentrant, which lets FindWindow(title, args) and FindIndexByClassName call
		/// other finders while already holding it.
		/// </summary>
		static object enumerationLockObject = new object();

		public static int WindowID 
		{
			get{ 
				return windowID; 
			}
		}

		public static List<FoundWindow> FoundWindows
		{
	      get{return foundWindows;}
	    }

		public static List<FoundWindowEx> FoundWindowExObjects
		{
	      get{return foundWindowExObjects;}
	    }

		/// <summary>
		/// Post-increment: with the counter at 5 this returns 5 and leaves 6. It takes no lock
		/// itself; the finders call it inside theirs.
		/// </summary>
		public static int GetNextID()
		{
			return windowID++;
		}

		/// <summary>
		/// EnumWindows callback for top-level windows, with the search id in parameters. The title
		/// and the search string are compared lower-cased. The record's flags choose the mode:
		/// prefix when DoTitleBeginMatch is set, substring when DoTitleContainingMatch is set, and
		/// exact equality when neither is set. In single mode the first hit goes to Window and 0
		/// ends the enumeration. With FindAllWindows every hit is added to FoundWindows and 1 keeps
		/// it going.
		/// </summary>
		public static int EnumToplevelWindows(IntPtr handle, IntPtr parameters)
		{
                        StringBuilder buffer = new StringBuilder(1024);
                        // At most 1024 characters of the title are read, so longer titles are
                        // matched only on that prefix.
                        Win32.DLLImports.GetWindowText(handle, buffer, 1024);
                        string windowTitle = buffer.ToString().ToLower();
                        // Windows without a title are skipped, so they never match, not even an
                        // empty search string.
                        if (windowTitle == string.Empty) return 1; 
                        int id = (int)parameters;  
                        FoundWindow fw = GetFoundWindow(id);
                        if (fw.DoTitleBeginMatch){
                            if (windowTitle.StartsWith(fw.WindowTitleToFind.ToLower())){ 
                                if(fw.FindAllWindows){
                                    // Only in prefix mode that collects all windows does a nonzero
                                    // ProcessToFind restrict hits to windows owned by that
                                    // process. A window of another process falls through to the
                                    // final return 1 and is skipped.
                                    if (fw.ProcessToFind != 0)
                                    {
                                        IntPtr processId = new IntPtr(0);
                                        Win32.DLLImports.GetWindowThreadProcessId(handle, out processId);
                                        if (processId.ToInt32() == fw.ProcessToFind)
                                        {
                                            fw.FoundWindows.Add(handle);
                                            // The entry gets the title in its original case,
                                            // because buffer is read again instead of the
                                            // lower-cased copy.
                                            foundWindowExObjects.Add(new FoundWindowEx(handle, buffer.ToString()));
                                            return 1;
                                        }
                                    }
                                    else
                                    {
                                        fw.FoundWindows.Add(handle);
                                        foundWindowExObjects.Add(new FoundWindowEx(handle, buffer.ToString()));
                                        return 1;
                                    }
                                }else{
                                    fw.Window = handle;
                                    foundWindowExObjects.Add(new FoundWindowEx(handle, buffer.ToString()));
                                    return 0;
                                }
                            }
                        }else if(fw.DoTitleContainingMatch){
                            string toFind = fw.WindowTitleToFind.ToLower();
                            // With TerminateSpaces, spaces are removed from both strings before
                            // the search. A search for "my app" then becomes "myapp" and matches
                            // the title "MyApp - Editor", which becomes "myapp-editor" at index 0.
                            if (fw.TerminateSpaces)
                            {
                              windowTitle = windowTitle.Replace(" ", string.Empty);
                              toFind = toFind.Replace(" ", string.Empty);
                            }

                            int index = windowTitle.IndexOf(toFind);
			        if (index >= 0){ 
			            if(fw.FindAllWindows){
		                        fw.FoundWindows.Add(handle);
                                foundWindowExObjects.Add(new FoundWindowEx(handle, buffer.ToString()));
		                        return 1;
			            }else{ 
		                        fw.Window = handle;
                                foundWindowExObjects.Add(new FoundWindowEx(handle, buffer.ToString()));
		                        return 0;
			            }
			        }
			
                        }else if(windowTitle.CompareTo(fw.WindowTitleToFind.ToLower()) == 0){ 
                          // Exact mode is reached only when both the prefix and substring flags
                          // are false and the lower-cased titles are equal.
                          if(fw.FindAllWindows){
                            fw.FoundWindows.Add(handle);
                            foundWindowExObjects.Add(new FoundWindowEx(handle, buffer.ToString()));
                            return 1;
                          }else{
                            fw.Window = handle;
                            foundWindowExObjects.Add(new FoundWindowEx(handle, buffer.ToString()));
	                        return 0;
                          }
                        }

			// A window that matches nothing keeps the enumeration running.
			return 1;
		}

		/// <summary>
		/// EnumChildWindows callback that counts children whose lower-cased class name matches the
		/// search, by prefix when DoTitleBeginMatch is set and exactly otherwise. It stops at the
		/// match whose count equals ClassIndexToFind. With index 2, the first match raises the
		/// count to 1 and is passed over, and the second raises it to 2 and is stored in Window.
		/// EnumChildWindows also visits children of children, so nested windows are counted too.
		/// </summary>
		public static int EnumChildWindowsByClassName(IntPtr handle, IntPtr parameters)
		{
             StringBuilder buffer = new StringBuilder(1024);
                        DLLImports.GetClassName(handle, buffer, 1024);
                        string className = buffer.ToString().ToLower();
                        FoundWindow fw = GetFoundWindow((int)parameters);
                    if (fw.DoTitleBeginMatch)
                    {
                        if (className.StartsWith(fw.ClassNameToFind.ToLower()))
                        {
                            // The count is raised before the comparison, so the index is 1-based,
                            // and index 0 or less never matches. The finders reset
                            // ClassIndexToFindCur to 0 before each enumeration.
                            fw.ClassIndexToFindCur++;
                            if (fw.ClassIndexToFind == fw.ClassIndexToFindCur)
                            {
                                fw.Window = handle;
                                return 0;
                            }
                        }
                    }
                    else
                    {
                        // If the classNameToFind is null then our 'title' was blank.  We can't
                        // find a window without its name or a blank name - there are so many.
                        if(!string.IsNullOrEmpty(className) && fw != null && !string.IsNullOrEmpty(fw.ClassNameToFind) && 
                           className.CompareTo(fw.ClassNameToFind.ToLower()) == 0)
                        {
                            fw.ClassIndexToFindCur++;
                            if (fw.ClassIndexToFind == fw.ClassIndexToFindCur)
                            {
                                fw.Window = handle;
                                return 0;
                            }
                        }
                    }
			return 1;
		}

		/// <summary>
		/// Child-window callback that sends message 0x000D with a 1024-character buffer to read
		/// each child's text. It takes the first child whose text starts with WindowTitleToFind,
		/// comparing case-sensitively, unlike the top-level title callback. The text is kept in
		/// WindowTitle.
		/// </summary>
		public static int EnumChildWindowWithStart(IntPtr handle, IntPtr parameters)
		{
			StringBuilder buffer = new StringBuilder(1024);
		        DLLImports.SendMessage(handle, 0x000D, (IntPtr)1024, buffer);
		        string outText = buffer.ToString();
		        FoundWindow fw = GetFoundWindow((int)parameters);
		        if (outText.StartsWith(fw.WindowTitleToFind))
		        {
			        fw.Window = handle;
			        fw.WindowTitle = outText;
			        return 0;
		        }
		   return 1;
		}

		/// <summary>
		/// Top-level callback that matches the lower-cased class name by prefix or exactly. A
		/// ProcessToFind of 0 accepts any owning process; otherwise the owner must equal it. Hits
		/// go to FoundWindows, continuing, or to Window, stopping, as in EnumToplevelWindows, but
		/// nothing is added to foundWindowExObjects.
		/// </summary>
		public static int EnumToplevelWindowsByClassName(IntPtr handle, IntPtr parameters)
		{
			StringBuilder buffer = new StringBuilder(1024);
                        DLLImports.GetClassName(handle, buffer, 1024);
                        string className = buffer.ToString().ToLower();
                        FoundWindow fw = GetFoundWindow((int)parameters);
                        bool foundWindowClass = false;

                        if (fw.DoTitleBeginMatch)
                        {
                            foundWindowClass = className.StartsWith(fw.ClassNameToFind.ToLower());
                        }
                        else
                        {
                            foundWindowClass = className.CompareTo(fw.ClassNameToFind.ToLower()) == 0;
                        }

                        if (foundWindowClass)
                        {
                            IntPtr processId = new IntPtr(0);
                            Win32.DLLImports.GetWindowThreadProcessId(handle, out processId);

                            if (fw.ProcessToFind == 0 || processId.ToInt32() == fw.ProcessToFind)
                            {
                                if (fw.FindAllWindows)
                                {
                                    fw.FoundWindows.Add(handle);
                                    return 1;
                                }
                                else
                                {
                                    fw.Window = handle;
                                    return 0;
                                }
                            }
                        }
		return 1;
		}

		/// <summary>
		/// Linear search of the active records by SearchID. When no record matches, it returns a
		/// new record with id -1 instead of null.
		/// </summary>
		public static FoundWindow GetFoundWindow(int id)
		{
			for (int i = 0; i < foundWindows.Count; i++) {
				FoundWindow fw = foundWindows[i];
					if (fw != null && fw.SearchID == id) {
						return fw;
					}
				}

			return new FoundWindow(- 1);
		}

		/// <summary>
		/// Returns the first recorded entry whose WindowName equals name under case-sensitive
		/// string equality, or null when none does.
		/// </summary>
		public static FoundWindowEx GetFoundWindowEx(string name)
		{
			for (int i = 0; i < foundWindowExObjects.Count; i++) {
				FoundWindowEx fwEx = foundWindowExObjects[i];
				if (fwEx.WindowName == name) {
					return fwEx;
				}
			}

			return null;
		}

		/// <summary>
		/// Same lookup keyed by handle. When one handle was recorded more than once, the earliest
		/// entry is returned.
		/// </summary>
		public static FoundWindowEx GetFoundWindowEx(IntPtr handle)
		{
			for (int i = 0; i < foundWindowExObjects.Count; i++) {
				FoundWindowEx fwEx = foundWindowExObjects[i];
				if (fwEx.Handle == handle) {
					return fwEx;
				}
			}

			return null;
		}

		/// <summary>
		/// Child callback like EnumChildWindowWithStart, but it tests for a case-insensitive
		/// substring. It is an instance method, and the WindowTitle it stores is the lower-cased
		/// text.
		/// </summary>
		public int EnumChildWindowContaining(IntPtr handle, IntPtr parameters)
		{
			 StringBuilder buffer = new StringBuilder(1024);
		        DLLImports.SendMessage(handle, 0x000D, (IntPtr)1024, buffer);
		        string outText = buffer.ToString().ToLower();
		        FoundWindow fw = GetFoundWindow((int)parameters);
		        if (outText.IndexOf(fw.WindowTitleToFind.ToLower()) >= 0)
		        {
			        fw.Window = handle;
			        fw.WindowTitle = outText;
			        return 0;
		        }
		   return 1;
		}

		/// <summary>
		/// Polls FindWindow every 100 ms until a valid exact-title match appears or timeOut
		/// milliseconds run out. With timeOut 250 it tries at 250, 150 and 50, then stops at -50.
		/// It returns the last record tried, which may hold no window, and null when timeOut is 0
		/// or less because no try is made. The lock is held for the whole wait, so finders on other
		/// threads are blocked until it ends.
		/// </summary>
		public FoundWindow WaitForWindowWithTitle(string title, int timeOut){
                    lock(enumerationLockObject){
                        try{ 
			 		FoundWindow fw = null;
					while(timeOut > 0){
			       		fw =  FindWindow(title);
			       		if(fw != null && fw.IsValid()){
			           		break;
			       		}
			       		timeOut -= 100;
			       		System.Threading.Thread.Sleep(100);
					}	

			   		return fw;
                        }catch(Exception ex){
                           Log.Write(ex); 
                        }
                   }
			return null;
		}

		/// <summary>
		/// Exact, case-insensitive title match on top-level windows that stops at the first hit.
		/// The record is returned even when nothing matched; WaitForWindowWithTitle checks it with
		/// IsValid.
		/// </summary>
		public FoundWindow FindWindow(string title)
		{
			    lock(enumerationLockObject){
                        try{ 
			    			int id = GetNextID();

					        FoundWindow fw = new FoundWindow(id);
					        fw.WindowTitleToFind = title;
                            fw.DoTitleBeginMatch = false;
			        
			                // The record must be in foundWindows while EnumWindows runs, since the
			                // callback finds it only by id. It is removed again whether or not a
			                // window matched.
			                foundWindows.Add(fw);
					        DLLImports.EnumWindows(new DLLImports.EnumWindowsProc(EnumToplevelWindows), (IntPtr)id);
					        foundWindows.Remove(fw);
					        return fw;
                        }catch(Exception ex){
                           Log.Write(ex); 
                        }
                   }
			return null;
		}

      /// <summary>
      /// Collects every top-level window whose title starts with title, case-insensitively, from
      /// any process, since ProcessToFind is left unset.
      /// </summary>
      public List<IntPtr> FindAllWindowsThatStartWith(string title)
      {
         lock(enumerationLockObject){

             try{
                 	// Starting a new list means foundWindowExObjects afterwards holds only this
                 	// search's matches.
                 	foundWindowExObjects = new List<FoundWindowEx>();

                    int id = GetNextID();
                    FoundWindow fw = new FoundWindow(id);
                    fw.WindowTitleToFind = title;
                    fw.DoTitleBeginMatch = true;
                    fw.FindAllWindows = true;
                    
                    foundWindows.Add(fw);
                    DLLImports.EnumWindows(new DLLImports.EnumWindowsProc(EnumToplevelWindows), (IntPtr)id);
                    foundWindows.Remove(fw);
                    return fw.FoundWindows;
            }catch(Exception ex){
               Log.Write(ex); 
            }
         }
      return new List<IntPtr>();
      }

		/// <summary>
		/// Collects every top-level window whose title contains title, case-insensitively. When
		/// terminateSpaces is true, spaces are removed from both strings first.
		/// </summary>
		public List<IntPtr> FindAllWindowsThatContain(string title, bool terminateSpaces)
		{
            	 lock(enumerationLockObject){

            try{
                 foundWindowExObjects = new List<FoundWindowEx>();

                int id = GetNextID();
                FoundWindow fw = new FoundWindow(id);
                fw.WindowTitleToFind = title;
                fw.DoTitleContainingMatch = true;
                fw.TerminateSpaces = terminateSpaces;
                fw.FindAllWindows = true;
                
                foundWindows.Add(fw);
                DLLImports.EnumWindows(new DLLImports.EnumWindowsProc(EnumToplevelWindows), (IntPtr)id);
                foundWindows.Remove(fw);
                return fw.FoundWindows;
            }catch(Exception ex){
               Log.Write(ex); 
            }
         }
      return new List<IntPtr>();
		}

      /// <summary>
      /// Returns the first top-level window whose title starts with title. The process filter is
      /// not applied in this single-window mode.
      /// </summary>
      public FoundWindow FindWindowThatStartsWith(string title)
      {
        lock(enumerationLockObject){
           try{ 
              int id = GetNextID();

                    FoundWindow fw = new FoundWindow(id);
                    fw.WindowTitleToFind = title;
                    fw.DoTitleBeginMatch = true;
                    
                    foundWindows.Add(fw);
                    DLLImports.EnumWindows(new DLLImports.EnumWindowsProc(EnumToplevelWindows), (IntPtr)id);
                    foundWindows.Remove(fw);			        
                    return fw;
            }catch(Exception ex){
               Log.Write(ex); 
            }
        }
      return null;
		}

		/// <summary>
		/// Returns the first top-level window whose title contains title, without removing spaces.
		/// </summary>
		public FoundWindow FindWindowThatContains(string title)
		{
			    lock(enumerationLockObject){
                        try{ 
						    int id = GetNextID();

					        FoundWindow fw = new FoundWindow(id);
					        fw.WindowTitleToFind = title;
					        fw.DoTitleContainingMatch = true;
			        
					        foundWindows.Add(fw);
					        DLLImports.EnumWindows(new DLLImports.EnumWindowsProc(EnumToplevelWindows), (IntPtr)id);
					        foundWindows.Remove(fw);			        
					        return fw;
                        }catch(Exception ex){
                           Log.Write(ex); 
                        }
                    }
			return null;
		}

		/// <summary>
		/// Searches the children of handle, at any depth, for the index-th window whose class name
		/// equals classname, case-insensitively and counting from 1.
		/// </summary>
		public FoundWindow FindWindowByClassName(IntPtr handle, string classname, int index)
		{
			lock(enumerationLockObject){
                        try{ 
				
					    int id = GetNextID();

				        FoundWindow fw = new FoundWindow(id);
				        fw.ClassIndexToFind = index;
                        fw.ClassIndexToFindCur = 0;
				        fw.ClassNameToFind = classname;
		     	        foundWindows.Add(fw);
				        DLLImports.EnumChildWindows(handle,new DLLImports.EnumWindowsProc(EnumChildWindowsByClassName), (IntPtr)id);
				        foundWindows.Remove(fw);
				        return fw;
                        }catch(Exception ex){
                           Log.Write(ex); 
                        }
                   }
                        	return null;
		}

        /// <summary>
        /// Same as FindWindowByClassName, but a class name only has to start with classname.
        /// </summary>
        public FoundWindow FindWindowByClassNameStartingWith(IntPtr handle, string classname, int index)
        {
            lock(enumerationLockObject){
                   try{ 
                        int id = GetNextID();

                        FoundWindow fw = new FoundWindow(id);
                        fw.DoTitleBeginMatch = true;
                        fw.ClassIndexToFind = index;
                        fw.ClassIndexToFindCur = 0;
                        fw.ClassNameToFind = classname;
                        foundWindows.Add(fw);
                        DLLImports.EnumChildWindows(handle,new DLLImports.EnumWindowsProc(EnumChildWindowsByClassName), (IntPtr)id);
                        foundWindows.Remove(fw);
                        return fw;
                    }catch(Exception ex){
                       Log.Write(ex); 
                    }
                }
                return null;
        }
		/// <summary>
		/// Finds the first top-level window whose class name equals classname. DoTitleBeginMatch
		/// stays false, so a prefix never matches.
		/// </summary>
		public FoundWindow FindWindowByClassName(string classname)
		{
			lock(enumerationLockObject){
                        try{ 
					        int id = GetNextID();

				            FoundWindow fw = new FoundWindow(id);
				            fw.ClassNameToFind = classname;
     	                    foundWindows.Add(fw);
                            DLLImports.EnumWindows(new DLLImports.EnumWindowsProc(EnumToplevelWindowsByClassName), (IntPtr)id);
                            foundWindows.Remove(fw);
                            return fw;

                     }catch(Exception ex){
                           Log.Write(ex); 
                     }
            }
                        	return null;
		}

      public List<IntPtr> FindAllWindowsInProcessByClassName(int processId, string className)
      {
        // Delegates with startsWith false, so class names must match exactly.
        return FindAllWindowsInProcessByClassName(processId, className, false);
      }

      /// <summary>
      /// Collects every top-level window owned by processId whose class name matches className, by
      /// prefix when startsWith is true and exactly otherwise. A processId of 0 accepts any
      /// process.
      /// </summary>
      public List<IntPtr> FindAllWindowsInProcessByClassName(int processId, string className, bool startsWith)
      {
         lock(enumerationLockObject){
            try{ 
                int id = GetNextID();

                FoundWindow fw = new FoundWindow(id);
                fw.ClassNameToFind = className;
                fw.FindAllWindows = true;
                fw.DoTitleBeginMatch = startsWith;
                fw.ProcessToFind = processId;
                foundWindows.Add(fw);
                DLLImports.EnumWindows(new DLLImports.EnumWindowsProc(EnumToplevelWindowsByClassName), (IntPtr)id);
                foundWindows.Remove(fw);
                return fw.FoundWindows;
            }catch(Exception ex){
               Log.Write(ex); 
            }
         }

         return new List<IntPtr>();
      }

    /// <summary>
    /// Returns the first child of handle, at any depth, whose text starts with startsWith, compared
    /// case-sensitively.
    /// </summary>
    public FoundWindow FindChildWindowThatStartsWith(IntPtr handle, string startsWith)
		{
			lock(enumerationLockObject){
			try{ 
			
			    int id = GetNextID();

		        FoundWindow fw = new FoundWindow(id);
		        fw.WindowTitleToFind = startsWith;
     	        foundWindows.Add(fw);
		        DLLImports.EnumChildWindows(handle,new DLLImports.EnumWindowsProc(EnumChildWindowWithStart), (IntPtr)id);
		        foundWindows.Remove(fw);
		        return fw;
                    }catch(Exception ex){
                       Log.Write(ex); 
                    }
            }
                        	return null;
		}

    /// <summary>
    /// Returns the first child of handle, at any depth, whose text contains containedText, ignoring
    /// case.
    /// </summary>
    public FoundWindow FindChildWindowThatContains(IntPtr handle, string containedText)
    {
      lock(enumerationLockObject){
        try{ 
      
          int id = GetNextID();

          FoundWindow fw = new FoundWindow(id);
          fw.WindowTitleToFind = containedText;
          foundWindows.Add(fw);
          DLLImports.EnumChildWindows(handle,new DLLImports.EnumWindowsProc(EnumChildWindowContaining), (IntPtr)id);
          foundWindows.Remove(fw);
          return fw;
                    }catch(Exception ex){
                       Log.Write(ex); 
                    }
            }
                        	return null;
    }


		/// <summary>
		/// Finds a top-level window whose title starts with title, then descends one step for each
		/// argument. Each argument is a ClassParameters that names a class and a 1-based index
		/// among the previous window's children. For example, one argument with class Edit and
		/// index 2 picks the second Edit child of the found window. A failed step returns a record
		/// with id -1, and so does a failed first search or a caught exception, such as an argument
		/// that is not a ClassParameters.
		/// </summary>
		public FoundWindow FindWindow(string title, params object[] args)
		{
			 lock(enumerationLockObject){
                        try{ 
			    FoundWindow fw = FindWindowThatStartsWith(title);
			    if (fw.IsValid()){
			        for (int i=0; i< args.Length; i++){
				        ClassParameters cp = (ClassParameters)args[i];
				        fw = FindWindowByClassName(fw.Window, cp.ClassName, cp.Index);
				        if (!fw.IsValid()){
					        return new FoundWindow(-1);
				        }
			        }
			        return fw;
			    }
                        }catch(Exception ex){
                           Log.Write(ex); 
                        }
                    }
			return new FoundWindow(-1);
		}

    /// <summary>
    /// Like FindAllWindowsThatStartWith, but a nonzero processId keeps only windows owned by that
    /// process.
    /// </summary>
    public List<IntPtr> FindAllWindowsInProcessThatStartsWith(int processId, string title)
    {
      lock(enumerationLockObject){
          try{
                foundWindowExObjects = new List<FoundWindowEx>();

                int id = GetNextID();
                FoundWindow fw = new FoundWindow(id);
                fw.WindowTitleToFind = title;
                fw.DoTitleBeginMatch = true;
                fw.FindAllWindows = true;
                fw.ProcessToFind = processId;

                foundWindows.Add(fw);
                DLLImports.EnumWindows(new DLLImports.EnumWindowsProc(EnumToplevelWindows), (IntPtr)id);
                foundWindows.Remove(fw);
                return fw.FoundWindows;
                    }catch(Exception ex){
                       Log.Write(ex);
                    }
            }
                        	return new List<IntPtr>();
    }

    /*
     *  FindIndexByClassName uses the parent window to find a window with the index based
     *  on the className parameter.  So if you have a window and wish to know the index
     *  of that window with the className "TextWindow" you can use this function.
     */

    public int FindIndexByClassName(IntPtr parent, IntPtr window, string className)
    {
      // Tries indexes 1, 2, 3 and so on with FindWindowByClassName under parent until the found
      // window equals window, and returns that index. It stops at the first index with no match
      // and returns 0, so 0 means not found. Each try enumerates the children again, so finding
      // index n costs n enumerations.
      lock(enumerationLockObject){
          try{
                int i = 1;
                FoundWindow foundWindow = null;
                do{
                    foundWindow = FindWindowByClassName(parent, className, i);
                    if(foundWindow.IsValid()){
                        if(foundWindow.Window == window) return i;
                    }
                    i++;
                }while(foundWindow.IsValid());
            }catch(Exception ex){
               Log.Write(ex);
            }
      }
      return 0;
    }

	}
}
