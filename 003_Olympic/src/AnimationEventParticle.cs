/*
 * Plays up to five inspector-assigned groups of particle systems, with one public PlayN method per
 * group, so each group can be named as an animation event target. Each method returns early on a
 * null array and otherwise calls Play on every element in order.
 */
using UnityEngine;

/// <summary>
/// Animation event particle.
/// 애니메이션 이벤트 동작에 따라 파티클을 켜줍니다.
/// </summary>
[AddComponentMenu("PNIX/UTIL/Animation Event Particle")]
public class AnimationEventParticle : MonoBehaviour
{
	public ParticleSystem[] particle1;
	public ParticleSystem[] particle2;
	public ParticleSystem[] particle3;
	public ParticleSystem[] particle4;
	public ParticleSystem[] particle5;
	
	public void Play1()
	{
		if( particle1 == null )
			return;
		
		for( int i = 0; i < particle1.Length; ++i )
		{
			// An empty array plays nothing. Elements are not null-checked, so each slot must be
			// filled.
			particle1[i].Play();
		}
	}
	
	public void Play2()
	{
		if( particle2 == null )
			return;
		
		for( int i = 0; i < particle2.Length; ++i )
		{
			particle2[i].Play();
		}
	}
	
	public void Play3()
	{
		if( particle3 == null )
			return;
		
		for( int i = 0; i < particle3.Length; ++i )
		{
			particle3[i].Play();
		}
	}
	
	public void Play4()
	{
		if( particle4 == null )
			return;
		
		for( int i = 0; i < particle4.Length; ++i )
		{
			particle4[i].Play();
		}
	}
	
	public void Play5()
	{
		if( particle5 == null )
			return;
		
		for( int i = 0; i < particle5.Length; ++i )
		{
			particle5[i].Play();
		}
	}
}
