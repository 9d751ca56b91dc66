namespace BrameNia.Utils
{
	public interface IMonCloner
	{
		/// <summary>
		/// Returns a new copy of the object as the same interface type.
		/// </summary>
		IMonCloner Clone();
	}
}
