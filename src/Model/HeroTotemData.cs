/*
 * Holds a totem's index and type, with its additional properties kept as one string.
 */
namespace Model.DataModel
{
	public class HeroTotemData
	{
		public int ToteIndex;
		public int TotemType;
		public string AdditionalProperties;
	}
}
