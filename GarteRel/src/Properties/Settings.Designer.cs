namespace GarteRel.Properties;


[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
{
	private static Settings defaultInstance = (Settings)global::System.Configuration.SettingsBase.Synchronized(new Settings());

	public static Settings Default
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return defaultInstance;
		}
	}
}
