namespace BrameNia.Forming.GUI
{
	/// <summary>
	/// Raised with the item whose properties changed.
	/// </summary>
	public delegate void FormItemPropsChangeHandler(FormItem fi);
}
