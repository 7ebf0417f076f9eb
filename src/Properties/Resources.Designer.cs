namespace ASTM_AAMA_Wrapper.Properties
{
	/// <summary>Strongly typed access to Properties/Resources.resx.</summary>
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new System.Resources.ResourceManager("ASTM_AAMA_Wrapper.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>The reference unit's abbreviation.</summary>
		internal static string mm
		{
			get { return ResourceManager.GetString("mm"); }
		}

		/// <summary>The rule table lookup dialog's title.</summary>
		internal static string Open
		{
			get { return ResourceManager.GetString("Open"); }
		}
	}
}
