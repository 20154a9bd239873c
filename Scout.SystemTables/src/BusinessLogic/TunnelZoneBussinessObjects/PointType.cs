namespace Scout.SystemTables.BusinessLogic.TunnelZoneBussinessObjects
{
	// Типы элементов  //////////////////////////////
	public enum PointType 
	{
		/// <summary>
		/// Values are positional from zero, so inserting a member shifts every later number.
		/// </summary>
		None, // (не используется)
		Start, // начало пересечения
		LeftTop,
		Center, // центр
		RightTop,
		LeftBottom,
		RightBottom,
		External,
		Internal,
		Finish, // конец пересечения
		Around,
	}
}
