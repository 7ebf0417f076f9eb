// Replaces Talnonex.Utils: the units of length and the factors between them.
namespace Talnonex.Utils
{
	public class Unit
	{
		public Unit(string unitName, string abbreviation, double millimetres)
		{
			UnitName = unitName;
			Abbreviation = abbreviation;
			Millimetres = millimetres;
		}

		public string UnitName { get; private set; }
		public string Abbreviation { get; private set; }
		/// <summary>The length of one unit in millimetres.</summary>
		public double Millimetres { get; private set; }
	}

	public static class Conversion
	{
		/// <summary>
		/// The units of the unit list. Index 0 keeps the unit that the file states and is sized as
		/// millimetres; index 7 is the millimetre itself.
		/// </summary>
		public static Unit[] UnitsFullVersionWithStandard
		{
			get
			{
				return new Unit[]
				{
					new Unit("Use Standard Unit in File", "mm", 1.0),
					new Unit("Feet", "ft", 304.8),
					new Unit("Inches", "in", 25.4),
					new Unit("Mils", "mil", 0.0254),
					new Unit("Meters", "m", 1000.0),
					new Unit("Decimeters", "dm", 100.0),
					new Unit("Centimeters", "cm", 10.0),
					new Unit("Millimeters", "mm", 1.0),
					new Unit("Micrometers", "µm", 0.001),
					new Unit("Points", "pt", 25.4 / 72.0)
				};
			}
		}

		/// <summary>Element [from, to] turns a length in unit from into the same length in unit to.</summary>
		public static double[,] CreateDataMatrix(Unit[] units)
		{
			double[,] matrix = new double[units.Length, units.Length];
			for (int from = 0; from < units.Length; from++)
			{
				for (int to = 0; to < units.Length; to++)
				{
					matrix[from, to] = units[from].Millimetres / units[to].Millimetres;
				}
			}
			return matrix;
		}
	}
}
