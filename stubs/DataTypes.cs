// Replaces Talnonex.ConversionUtility.DataTypes: the plug-in types and conversion directions.
namespace Talnonex.ConversionUtility.DataTypes
{
	public enum PluginType
	{
		Import,
		Export
	}

	public enum ConvertDirection
	{
		Unknown
	}
}
