/*
 * Base for table wrappers. Create constructs the subclass, stores the DataManager and then calls
 * OnInit, so Data is null inside constructors.
 */
using BaseCommon;
public class BaseTable {
	DataManager m_data;

	public BaseTable(){}

	public static T Create<T>( DataManager _dataManager ) where T : BaseTable, new()
	{	
		T t = new T ();
		t.Init (_dataManager);
		
		return t;
	}

	void Init(DataManager _dataManager)
	{
		m_data = _dataManager;

		OnInit ();
	}

	protected virtual void OnInit()
	{}

	protected DataManager Data
	{
		get{ return m_data; }
	}
}
