using System;
using SOLVETRA.WindowEnumeration;
using Xunit;

namespace Tests
{
    // user32 is missing here: these check what the classes answer when the Windows calls fail.
    public class Win32Tests
    {
        [Fact]
        public void EnumerationAnswersNothingFoundWithoutTheWindowApi()
        {
            Enumeration enumeration = new Enumeration();
            Assert.Null(enumeration.FindWindow("Table"));
            Assert.Empty(enumeration.FindAllWindowsThatContain("Table", true));
            Assert.Empty(enumeration.FindAllWindowsInProcessByClassName(1, "Button"));
            FoundWindow child = enumeration.FindWindow("Table", new ClassParameters("Button", 1));
            Assert.False(child.IsValid());
            // A failed child search carries SearchID -1.
            Assert.Equal(-1, child.SearchID);
            Assert.Null(enumeration.WaitForWindowWithTitle("Table", 0));
            // A negative search ID yields an invalid window, not an exception.
            Assert.False(Enumeration.GetFoundWindow(-5).IsValid());
        }

        [Fact]
        public void FoundWindowExIsLookedUpByExactTitleOrHandleUntilTheNextTitleSearch()
        {
            Enumeration.FoundWindowExObjects.Add(new FoundWindowEx((IntPtr)42, "Table 1 - Hold'em"));
            Assert.Equal((IntPtr)42, Enumeration.GetFoundWindowEx("Table 1 - Hold'em").Handle);
            Assert.Equal("Table 1 - Hold'em", Enumeration.GetFoundWindowEx((IntPtr)42).WindowName);
            // Title lookup is case-sensitive, so a lower-case title finds nothing.
            Assert.Null(Enumeration.GetFoundWindowEx("table 1 - hold'em"));

            // A title search resets the shared FoundWindowEx list, so the handle added above is no
            // longer found.
            new Enumeration().FindAllWindowsThatStartWith("Table");
            Assert.Null(Enumeration.GetFoundWindowEx((IntPtr)42));
        }
    }
}
