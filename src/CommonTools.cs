/*
 * Static helpers for playing and stopping particle effects, searching a transform hierarchy
 * breadth-first by name or tag, joining arrays, shuffling, and toggling active state. The
 * GameObject overloads of PlayEffect and StopEffect collect the ParticleSystems on the object and
 * its children and pass them to the array overloads. RandomArrayElements gets its shuffled index
 * order from RandomRange. The three Find methods share one walk: a list used as a FIFO queue, so a
 * shallower match is reached before a deeper one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static  class CommonTools
{
	public static float PlayEffect(GameObject effect)
	{
		ParticleSystem[] pars  = effect.GetComponentsInChildren<ParticleSystem>();
		return PlayEffect(pars);
	}
	
	/// <summary>
	/// 播放粒子
	/// </summary>
	/// <param name="particles"></param>
	/// <returns>所有粒子中产生效果所需时间的最大值（产生新粒子时间加上粒子生存时间）</returns>
	public static float PlayEffect(ParticleSystem [] particles)
	{
		// Starts at 0, so null or empty input returns 0, and a looping system with emission
		// enabled adds nothing to the result.
		float efMaxTime=0;
		if(particles!=null){
			for(int i=0;i<particles.Length;i++){				
				// For a non-looping emitting system with a zero rate, only delay plus lifetime
				// counts. Otherwise it is delay plus the larger of duration and lifetime. Example:
				// delay 0.5, duration 2, lifetime 1.5, rate 10 gives 0.5 + 2 = 2.5.
				if(particles[i].enableEmission)
				{
					if(!particles[i].loop)//粒子是循环的 粒子播放时间无法计算
					{
						if(particles[i].emissionRate<=0)
							efMaxTime = Mathf.Max(efMaxTime,particles[i].startDelay + particles[i].startLifetime);//发射率0、产生粒子时间加上粒子生存时长 
						else
								efMaxTime = Mathf.Max(efMaxTime,particles[i].startDelay + Mathf.Max(particles[i].duration,particles[i].startLifetime));
					}
				}
				else 
				{
					// With emission disabled, only duration is taken, whether or not the system
					// loops.
					efMaxTime = Mathf.Max(efMaxTime,particles[i].duration);
				}
				// Rewinding to 0 before Play makes a system that is already mid-playback start
				// again from the beginning.
				particles[i].time = 0;//粒子播放时间
				particles[i].Play();
			}
		}
		return  efMaxTime;
	}

	public static void StopEffect(GameObject effect)
	{
		ParticleSystem[] pars  = effect.GetComponentsInChildren<ParticleSystem>();
		StopEffect(pars);
	}

	/// <summary>
	/// 停止粒子
	/// </summary>
	/// <param name="particles"></param>
	public static void StopEffect(ParticleSystem [] particles)
	{
		if(particles!=null){		
			for(int i=0;i<particles.Length;i++){					
				// Clear after Stop discards particles already emitted, so the effect vanishes at
				// once instead of letting live particles run out.
				if(particles[i].isPlaying){
					particles[i].Stop();
					particles[i].Clear();
					
				}
			}
		}
	}

	/// <summary>
	/// 在tr的所有子物体（包括孙等）里，按名字查找
	/// </summary>
	/// <param name="tr">Tr.</param>
	/// <param name="childName">Child name.</param>
	public static Transform FindChildByName(Transform tr,string childName){
		// Checks the head of the queue, appends its direct children, then removes it. The root tr
		// is tested first, so a root with that name is returned itself. Returns null when no node
		// matches.
		List<Transform> aloneQueue = new List<Transform>();
		aloneQueue.Add(tr);
		while(aloneQueue.Count>0){				
			if(aloneQueue[0].name == childName) return aloneQueue[0];
			for (int  i = 0; i< aloneQueue[0].childCount;i++) 
			{
				aloneQueue.Add(aloneQueue[0].GetChild(i));
			}	
			aloneQueue.RemoveAt(0);
		}
		return null;
	}
	
	/// <summary>
	/// 在tr的所有子物体（包括孙等）里，按Tag查找
	/// </summary>
	/// <param name="tr">Tr.</param>
	/// <param name="tag">Tag.</param>
	public static Transform FindChildByTag(Transform tr,string tag){
		List<Transform> aloneQueue = new List<Transform>();
		aloneQueue.Add(tr);
		while(aloneQueue.Count>0){
			
			// If reading the tag throws, the node's name is logged and the walk still continues
			// into that node's children.
			try{
				if(aloneQueue[0].tag == tag) return aloneQueue[0];
			}
			catch(Exception){
				DortanorLog.Error(aloneQueue[0].name+": tag不存在");
			}
			for (int  i = 0; i< aloneQueue[0].childCount;i++) 
			{
				aloneQueue.Add(aloneQueue[0].GetChild(i));
			}	
			aloneQueue.RemoveAt(0);
		}
		return null;
	}
	
	
	/// <summary>
	/// 在tr的所有子物体（包括孙等）里，按tag查找的一个数组
	/// </summary>
	/// <param name="tr">Tr.</param>
	/// <param name="tag">Tag.</param>
	public static Transform[] FindChildByTags(Transform tr,string tag){
		// Same walk, but every match is collected instead of stopping at the first. The result is
		// in breadth-first order, includes the root if it matches, and is empty when nothing
		// matches.
		List<Transform> aloneQueue = new List<Transform>();
		aloneQueue.Add(tr);
		List<Transform> ret = new List<Transform>();
		while(aloneQueue.Count>0){
			
			try{
				if(aloneQueue[0].tag == tag) ret.Add(aloneQueue[0]);
			}
			catch(Exception){
				DortanorLog.Error(aloneQueue[0].name+": tag不存在");
			}
			for (int  i = 0; i< aloneQueue[0].childCount;i++) 
			{
				aloneQueue.Add(aloneQueue[0].GetChild(i));
			}	
			aloneQueue.RemoveAt(0);
		}
		return ret.ToArray();
	}

	public static T[] CombineArrays<T>(params T[][] arrays)
	{
		// Null entries are skipped in both passes. Example: {1,2}, null, {3} gives count 3 and the
		// result {1,2,3}.
		if(arrays.Length==0)return new T[0];
		int count = 0;
		for(int i =0;i< arrays.Length;i++){
			if(arrays[i] != null)count += arrays[i].Length;
		}
		T[] result = new T[count];
		count = 0;
		for(int i =0 ;i<arrays.Length;i++){
			if(arrays[i] != null){
				arrays[i].CopyTo(result,count);
				count += arrays[i].Length;
			}
		}
		return result;
	}
	
	/// <summary>
	/// 返回按顺序排列的[minValue,maxValue]之间整数构成的一个数组
	/// </summary>
	/// <param name="minValue"></param>
	/// <param name="maxValue"></param>
	/// <returns></returns>
	public static int[] RandomRange(int minValue,int maxValue)
	{
		// Fills a list with minValue..maxValue, then repeatedly moves a random element out, giving
		// a random permutation. Example: 3..5 may yield [5,3,4]. Equal bounds give one element,
		// and a count below zero makes the array allocation throw.
		int count = maxValue-minValue+1;
		List<int> randomQueue = new List<int>();
		for(int i=0;i<count; i++) randomQueue.Add(minValue+i);
		int[] randomRet =  new int[count];
		int index = 0;
		while(randomQueue.Count>0) 
		{	
			int ind = UnityEngine.Random.Range(0,randomQueue.Count);
			randomRet[index ++] = randomQueue[ind];
			randomQueue.RemoveAt(ind);	
		}
		return randomRet;
	}
	/// <summary>
	/// 打乱数组排列
	/// </summary>
	/// <param name="array"></param>
	/// <returns></returns>
	public static T[] RandomArrayElements<T>(T[] array)
	{
		if( array!=null&&array.Length>1)
		{
			// Shuffles in place and returns the same array. The copy is needed because the
			// elements are read from it while the originals are overwritten. Example: [a,b,c] with
			// indices [2,0,1] becomes [c,a,b].
			int[] randomIndex = RandomRange(0,array.Length-1);
			T[] tempts = new T[array.Length];
			Array.Copy(array,tempts,array.Length);
			for(int i =0;i< array.Length;i++)
			{
				array[i] = tempts[randomIndex[i]];
			}
		}
		return array;
	}

	public static void SetSafeActive(this GameObject gameObject,bool active)
	{
		// SetActive is called only when activeSelf differs. activeSelf ignores parents, so an
		// object under an inactive parent can be set active yet stay inactive in the hierarchy.
		if(gameObject.activeSelf != active){
			gameObject.SetActive(active);
		}
	}

}
