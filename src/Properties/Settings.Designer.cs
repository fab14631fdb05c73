namespace Fractals.Properties
{
	using System.Configuration;
	using System.CodeDom.Compiler;

	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
	internal sealed partial class Settings :
		ApplicationSettingsBase
	{
		static Settings defaultInstance =
			((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get { return defaultInstance; }
		}
	}
}
