namespace SOLVETRA.Application
{
	/// <summary>
	/// Points at one section of a locale manager's strings.
	/// </summary>
	public class ResourcePointer
	{
		private LocaleManager localeManager;
		private string section;

		public ResourcePointer(LocaleManager localeManager, string section)
		{
			this.localeManager = localeManager;
			this.section = section;
		}
	}
}
