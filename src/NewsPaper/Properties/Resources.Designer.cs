namespace NewsPaper.Properties
{
	/// <summary>
	/// A strongly-typed resource class, for looking up localized strings.
	/// </summary>
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("NewsPaper.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string str_LoadFile
		{
			get { return ResourceManager.GetString("str_LoadFile"); }
		}

		internal static string str_ConvertGray
		{
			get { return ResourceManager.GetString("str_ConvertGray"); }
		}

		internal static string str_Ready
		{
			get { return ResourceManager.GetString("str_Ready"); }
		}

		internal static string str_Making
		{
			get { return ResourceManager.GetString("str_Making"); }
		}

		internal static string str_Made
		{
			get { return ResourceManager.GetString("str_Made"); }
		}

		internal static string str_Cancelled
		{
			get { return ResourceManager.GetString("str_Cancelled"); }
		}

		internal static string str_Saved
		{
			get { return ResourceManager.GetString("str_Saved"); }
		}
	}
}
