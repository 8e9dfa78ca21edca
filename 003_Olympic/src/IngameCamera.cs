/*
 * Abstract camera base that stores game and game-system references in Init and then calls the
 * DoInit hook, which subclasses override for their own setup.
 */
using UnityEngine;

public abstract class IngameCamera : MonoBehaviourObject
{
	protected System.Action onAction;
	// js에서 하위 개체가 GetComponent<GameSystemBase>()를 하려 했는데 null이 뜸
    protected GameSystemBase m_gameSysteBase;
    protected GameBase m_gameBase;

    public void Init(GameBase gameBase, GameSystemBase gameSystemBase)
    {
        m_gameSysteBase = gameSystemBase;
        m_gameBase = gameBase;
        DoInit();
    }

    protected virtual void DoInit()
    {
        
    }
}
