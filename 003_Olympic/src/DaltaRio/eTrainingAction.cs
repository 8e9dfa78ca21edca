namespace DaltaRio
{
	///////////////////////////////
	// 트레이닝 액션 타입
	///////////////////////////////
	public enum eTrainingAction
	{
		/// <summary>
		/// Immediate is 0 and Complete is 1.
		/// </summary>
		Immediate,	// 단숨에 끝내기
		Complete,	// 강제 완료
	}
}
