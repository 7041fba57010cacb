/*
 * Caches data-table assets under their type name, loading each from the DataTableAsset resource
 * folder the first time GetTable asks for it. Separately, DeepCopyFrom builds a new row object
 * with every field assigned from the source, for one row type only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;               

public class GameDataTableDic : GameSingleton<GameDataTableDic>
{
	bool _bLoaded = false;
	Dictionary<string, UnityEngine.Object> _tableMap;
	public override void Awake()
	{
		base.Awake();   
		
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);   
		if(_tableMap != null) _tableMap.Clear();
		// Awake leaves an empty cache, so every table is loaded again the first time it is
		// requested afterwards.
		_tableMap = new Dictionary<string, UnityEngine.Object>();     	
		_bLoaded = false;
	}
	public void LoadDic()
	{
		if(_bLoaded) return;
		
		_bLoaded = true;
	}
	public static T GetTable<T>() where T : UnityEngine.Object
	{
		string TableName = typeof(T).Name;

		// The key is the bare type name, so two asset types with the same name in different
		// namespaces share one entry.
		if(!NexusSingleton<GameDataTableDic>.Instance._tableMap.ContainsKey (TableName)) 
		{

			T table = NexusResources.Load<T>( "DataTableAsset/" + TableName );
			// A failed load is not cached, so the next call tries the resource again.
			if(table == null) return default(T);
			
			NexusSingleton<GameDataTableDic>.Instance._tableMap.Add (TableName, table);
		}
		return NexusSingleton<GameDataTableDic>.Instance._tableMap[TableName] as T;
	}

	public static NexusData DeepCopyFrom(NexusData from)
	{
		if(from == null)
		{
			return null;
		}
		// This is an exact type test, so subclasses of RunGlassBottleInfoData return null, the
		// same as any other type.
		if (from.GetType () == typeof(RunGlassBottleInfoData)) 
		{
			RunGlassBottleInfoData data = (RunGlassBottleInfoData)from;
			return new RunGlassBottleInfoData()
			{
			index							= data.index,
			resource_id 					= data.resource_id,

			grade							= data.grade,

			buy_price_type					= data.buy_price_type,
			buy_price_value 				= data.buy_price_value,
			buy_rand_percent				= data.buy_rand_percent,

			open_price_type 				= data.open_price_type,
			open_price_value				= data.open_price_value,
			need_time               		= data.need_time,

			need_cost_discount_time 		= data.need_cost_discount_time,
			need_cost_discount_vaule 		= data.need_cost_discount_vaule,

			after_cool_down		    		= data.after_cool_down,

			give_count						= data.give_count,
			group_id				        = data.group_id,
			};
		}
		return null;
	}

}
