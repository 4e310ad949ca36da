/*
 * Base type for purchasable items, exposing costs and ad progress as virtual properties. Without
 * overrides, each one returns its default value: 0, null or false.
 */
using UnityEngine;
using LitJson;

namespace ZendaRa
{
	// 所有商品的基类
	public class ZendaRaObject
	{
		public virtual int GoldNeed
		{
			get;
		}

		public virtual int DiamondNeed
		{
			get;
		}

		public virtual int AdsNeed
		{
			get;
		}

		public virtual string IapProductId
		{
			get;
		}

		/// <summary>
		/// This is the only member with a setter.
		/// </summary>
		public virtual int AdsFinished
		{
			get;
			set;
		}

		public virtual bool PrivateAds
		{
			get;
		}

		/// <summary>
		/// 这个虽然不能GetType替代，但是有时候获取以查知类型却比较方便
		/// </summary>
		/// <value>The type of the obj.</value>
		public virtual ZendaRaObjectType ObjectType
		{
			get;
		}

	}
}
