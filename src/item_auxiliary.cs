// Item type codes.
public enum item_auxiliary
{
	/// <summary>
	/// Each member's value equals the number in its own name.
	/// </summary>
	def2 = 2,
	def100 = 100,
	def101 = 101,
	def102 = 102,
	def103 = 103,
	def104 = 104,
	def105 = 105,
	def106 = 106,
	def200 = 200,
	def203 = 203,
	def503 = 503,
	def505 = 505,
}
