namespace Olympic.Common
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	
	/// <summary>
	///  구조체에 대한 Json 을 변환하는 class.
	/// </summary>
	public class JsonConvert
	{
		/// <summary>
		/// 메달 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_MedalData(MedalData data, ref Dictionary<string, object> json)
		{
			// The keys are single letters so the JSON sent to the server stays small. The
			// deserializer must read back exactly the same letters.
			json["G"] = data.Gold;
			json["S"] = data.Silver;
			json["B"] = data.Bronze;
		}

		/// <summary>
		/// 메달 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_MedalData(ref MedalData data, Dictionary<string, object> json)
		{
			// Each field is read only when its key is present and not null. A missing key leaves
			// the field's current value unchanged, so a partial reply never resets a field to
			// zero.
			if (json.ContainsKey("G") && (null != json["G"]))
			{
				// Convert.ToInt32 accepts any numeric boxed type, such as long or double from a
				// JSON parser. It throws OverflowException if the value falls outside the int
				// range.
				data.Gold = Convert.ToInt32(json["G"]);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Silver = Convert.ToInt32(json["S"]);
			}

			if (json.ContainsKey("B") && (null != json["B"]))
			{
				data.Bronze = Convert.ToInt32(json["B"]);
			}
		}

		/// <summary>
		/// 스포츠 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_SportData(SportData data, ref Dictionary<string, object> json)
		{
			// The enum is written as its int value. The reader unboxes it back with (int), so the
			// two sides must stay in step.
			json["S"] = (int)data.Sport;
			json["W"] = data.WinScore;
		}

		/// <summary>
		/// 스포츠 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_SportData(ref SportData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("S") && (null != json["S"]))
			{
				// A direct (int) unbox only succeeds when the boxed value is exactly an int. A
				// boxed long or double throws InvalidCastException here, unlike the Convert calls
				// used for other fields.
				data.Sport = (eSport)((int)json["S"]);
			}

			if (json.ContainsKey("W") && (null != json["W"]))
			{
				data.WinScore = Convert.ToInt32(json["W"]);
			}
		}

		/// <summary>
		/// 기본 플레이어 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_BaseRank(BaseRank data, ref Dictionary<string, object> json)
		{
			// Rank and image index are always written. Strings are written only when they are not
			// null, so the receiver must treat a missing key as null.
			json["R"] = data.Rank;

			if (null != data.CountryCode)
			{
				json["C"] = data.CountryCode;
			}

			json["I"] = data.ImageIndex;

			if (null != data.Nickname)
			{
				json["N"] = data.Nickname;
			}
			
			if (null != data.ProfileImageUrl)
			{
				json["PI"] = data.ProfileImageUrl;
			}
			
			if (null != data.ProfileName)
			{
				json["PN"] = data.ProfileName;
			}
			
			// Keys "R", "C", "I", "N", "PI", "PN" and "IR" are used by every type that embeds
			// BaseRank. Derived types must not reuse them for their own fields.
			json["IR"] = data.IsMyRank;
		}

		/// <summary>
		/// 기본 플레이어 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_BaseRank(ref BaseRank data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				data.Rank = Convert.ToInt32(json["R"]);
			}

			if (json.ContainsKey("C") && (null != json["C"]))
			{
				data.CountryCode = (string)json["C"];
			}

			if (json.ContainsKey("I") && (null != json["I"]))
			{
				data.ImageIndex = Convert.ToInt32(json["I"]);
			}

			if (json.ContainsKey("N") && (null != json["N"]))
			{
				data.Nickname = (string)json["N"];
			}

			if (json.ContainsKey("PI") && (null != json["PI"]))
			{
				data.ProfileImageUrl = (string)json["PI"];
			}

			if (json.ContainsKey("PN") && (null != json["PN"]))
			{
				data.ProfileName = (string)json["PN"];
			}

			if (json.ContainsKey("IR") && (null != json["IR"]))
			{
				// Convert.ToBoolean accepts a boxed bool and also numbers (0 is false, any other
				// value is true).
				data.IsMyRank = Convert.ToBoolean(json["IR"]);
			}
		}

		/// <summary>
		/// 메달 랭킹 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_RankMedal(RankMedal data, ref Dictionary<string, object> json)
		{
			// A null record writes nothing, and the caller's dictionary is left as it was.
			if (null == data) return;

			// 기본 플레이어 정보
			BaseRank pBaseRank = (BaseRank)data;
			if (null != pBaseRank)
			{
				Serialize_BaseRank(pBaseRank, ref json);
			}

			// "P" is written after the base fields, so it sits beside "R", "C" and the others at
			// the same level.
			json["P"] = data.Point;

			if (null != data.Medal)
			{
				// Medals are nested as their own dictionary under "M". Their "G", "S" and "B" keys
				// therefore cannot clash with the outer keys.
				Dictionary<string, object> pMedal = new Dictionary<string, object>();
				Serialize_MedalData(data.Medal, ref pMedal);
				json["M"] = pMedal;
			}
		}

		/// <summary>
		/// 메달 랭킹 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_RankMedal(ref RankMedal data, Dictionary<string, object> json)
		{
			// 기본 플레이어 정보
			BaseRank pBaseRank = (BaseRank)data;
			if (null != pBaseRank)
			{
				Deserialize_BaseRank(ref pBaseRank, json);
			}

			if (json.ContainsKey("P") && (null != json["P"]))
			{
				// Point is read as a 64-bit value, matching the long written on the other side.
				data.Point = Convert.ToInt64(json["P"]);
			}

			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pMedal = (Dictionary<string, object>)json["M"];
				// A new MedalData is created before filling it, so fields absent from "M" keep
				// their constructor defaults and nothing from an earlier object is reused.
				data.Medal = new MedalData();
				// data.Medal is passed by ref as a field, so the nested object is filled in place.
				Deserialize_MedalData(ref data.Medal, pMedal);
			}
		}

		/// <summary>
		/// 스포츠 랭킹 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_RankSport(RankSport data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본 플레이어 정보
			BaseRank pBaseRank = (BaseRank)data;
			if (null != pBaseRank)
			{
				Serialize_BaseRank(pBaseRank, ref json);
			}

			// "S" and "W" here sit beside the BaseRank keys. They do not collide because BaseRank
			// uses neither letter.
			json["S"] = (int)data.Sport;
			json["W"] = data.WinScore;
		}

		/// <summary>
		/// 스포츠 랭킹 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_RankSport(ref RankSport data, Dictionary<string, object> json)
		{
			// 기본 플레이어 정보
			BaseRank pBaseRank = (BaseRank)data;
			if (null != pBaseRank)
			{
				Deserialize_BaseRank(ref pBaseRank, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Sport = (eSport)((int)json["S"]);
			}

			if (json.ContainsKey("W") && (null != json["W"]))
			{
				data.WinScore = Convert.ToInt32(json["W"]);
			}
		}
		
		/// <summary>
		/// 랭킹 결과 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_RankResult(RankResult data, ref Dictionary<string, object> json)
		{
			// Season is written unconditionally, so zero is still sent.
			json["SN"] = data.Season;

			if (null != data.Medal)
			{
				Dictionary<string, object> pSimpleMedal = new Dictionary<string, object>();
				Serialize_SimpleMedal(data.Medal, ref pSimpleMedal);
				json["M"] = pSimpleMedal;
			}

			if (null != data.Sports)
			{
				List<object> pSportList = new List<object>();
				// Null entries in Sports are dropped. The serialized list can therefore be shorter
				// than the source list, and indexes may not line up.
				foreach (SimpleSport pSport in data.Sports)
				{
					if (null == pSport) continue;

					Dictionary<string, object> pSimpleSport = new Dictionary<string, object>();
					Serialize_SimpleSport(pSport, ref pSimpleSport);
					pSportList.Add(pSimpleSport);
				}
				// The list is stored as List<object> of dictionaries. The reader casts "S" back to
				// List<object>.
				json["S"] = pSportList;
			}
		}

		/// <summary>
		/// 랭킹 결과 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_RankResult(ref RankResult data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("SN") && (null != json["SN"]))
			{
				data.Season = Convert.ToInt32(json["SN"]);
			}

			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pSimpleMedal = (Dictionary<string, object>)json["M"];
				data.Medal = new SimpleMedal();
				Deserialize_SimpleMedal(ref data.Medal, pSimpleMedal);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				// The reader requires "S" to be a List<object>. Any other collection type produced
				// by the JSON parser throws InvalidCastException.
				List<object> pSportList = (List<object>)json["S"];
				data.Sports = new List<SimpleSport>();
				// Each element is cast to a dictionary. A null element passes the cast and is
				// skipped by the check that follows, while a non-dictionary element throws.
				foreach (object pObject in pSportList)
				{
					Dictionary<string, object> pSimpleSport = (Dictionary<string, object>)pObject;
					if (null != pSimpleSport)
					{
						SimpleSport pSport = new SimpleSport();
						Deserialize_SimpleSport(ref pSport, pSimpleSport);
						data.Sports.Add(pSport);
					}
				}
			}
		}

		/// <summary>
		/// 메달 순위 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_SimpleMedal(SimpleMedal data, ref Dictionary<string, object> json)
		{
			json["R"] = data.Rank;

			if (null != data.Medal)
			{
				Dictionary<string, object> pMedal = new Dictionary<string, object>();
				Serialize_MedalData(data.Medal, ref pMedal);
				json["M"] = pMedal;
			}
		}

		/// <summary>
		/// 메달 순위 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_SimpleMedal(ref SimpleMedal data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				data.Rank = Convert.ToInt32(json["R"]);
			}

			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pMedal = (Dictionary<string, object>)json["M"];
				data.Medal = new MedalData();
				Deserialize_MedalData(ref data.Medal, pMedal);
			}
		}

		/// <summary>
		/// 스포츠 순위 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_SimpleSport(SimpleSport data, ref Dictionary<string, object> json)
		{
			json["S"] = (int)data.Sport;
			json["R"] = data.Rank;
			json["W"] = data.WinScore;
		}

		/// <summary>
		/// 스포츠 순위 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_SimpleSport(ref SimpleSport data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Sport = (eSport)((int)json["S"]);
			}

			if (json.ContainsKey("R") && (null != json["R"]))
			{
				data.Rank = Convert.ToInt32(json["R"]);
			}

			if (json.ContainsKey("W") && (null != json["W"]))
			{
				data.WinScore = Convert.ToInt32(json["W"]);
			}
		}

		/// <summary>
		/// 아이템 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_ItemInfo(ItemInfo data, ref Dictionary<string, object> json)
		{
			// Key is cast to int before writing, and the reader converts it back with
			// Convert.ToInt32.
			json["T"] = (int)data.Type;
			json["K"] = (int)data.Key;
			json["V"] = data.Value;
		}
		
		/// <summary>
		/// 아이템 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_ItemInfo(ref ItemInfo data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("T") && (null != json["T"]))
			{
				data.Type = (eItemType)((int)json["T"]);
			}

			if (json.ContainsKey("K") && (null != json["K"]))
			{
				data.Key = Convert.ToInt32(json["K"]);
			}

			if (json.ContainsKey("V") && (null != json["V"]))
			{
				data.Value = Convert.ToInt32(json["V"]);
			}
		}

		/// <summary>
		/// 플레이어 대진 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_MatchingData(MatchingData data, ref Dictionary<string, object> json)
		{
			// These keys ("CC", "II", "NK") differ from BaseRank's ("C", "I", "N"). Only "PI" and
			// "PN" are shared.
			if (null != data.CountryCode)
			{
				json["CC"] = data.CountryCode;
			}

			json["II"] = data.ImageIndex;

			if (null != data.Nickname)
			{
				json["NK"] = data.Nickname;
			}
			
			if (null != data.ProfileImageUrl)
			{
				json["PI"] = data.ProfileImageUrl;
			}
			
			if (null != data.ProfileName)
			{
				json["PN"] = data.ProfileName;
			}
		}

		/// <summary>
		/// 플레이어 대진 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_MatchingData(ref MatchingData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("CC") && (null != json["CC"]))
			{
				data.CountryCode = (string)json["CC"];
			}

			if (json.ContainsKey("II") && (null != json["II"]))
			{
				data.ImageIndex = Convert.ToInt32(json["II"]);
			}

			if (json.ContainsKey("NK") && (null != json["NK"]))
			{
				data.Nickname = (string)json["NK"];
			}
			
			if (json.ContainsKey("PI") && (null != json["PI"]))
			{
				data.ProfileImageUrl = (string)json["PI"];
			}
			
			if (json.ContainsKey("PN") && (null != json["PN"]))
			{
				data.ProfileName = (string)json["PN"];
			}
		}
		
		/// <summary>
		/// 최고점수 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_BestScore(BestScore data, ref Dictionary<string, object> json)
		{
			json["S"] = (int)data.Sport;
			json["W"] = data.WinScore;
		}

		/// <summary>
		/// 최고점수 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_BestScore(ref BestScore data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Sport = (eSport)((int)json["S"]);
			}

			if (json.ContainsKey("W") && (null != json["W"]))
			{
				data.WinScore = Convert.ToInt32(json["W"]);
			}
		}

		/// <summary>
		/// 게임 데이터 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_ConfigMemberData(ConfigMemberData data, ref Dictionary<string, object> json)
		{
		}

		/// <summary>
		/// 게임 데이터 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_ConfigMemberData(ref ConfigMemberData data, Dictionary<string, object> json)
		{
		}

		/// <summary>
		/// 우편함 데이터 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_MailboxMemberData(MailboxMemberData data, ref Dictionary<string, object> json)
		{
			// MailNo is read back as Int64, so mail numbers may exceed the int range.
			json["M"] = data.MailNo;
			json["C"] = (int)data.Category;
			json["T"] = (int)data.Type;
			json["II"] = data.FromImageIndex;

			if (null != data.FromNickname)
			{
				json["NK"] = data.FromNickname;
			}
			
			if (null != data.FromProfileImageUrl)
			{
				json["PI"] = data.FromProfileImageUrl;
			}
			
			if (null != data.FromProfileName)
			{
				json["PN"] = data.FromProfileName;
			}

			if (null != data.Details)
			{
				json["D"] = data.Details;
			}

			json["IT"] = (int)data.ItemType;
			json["IK"] = (int)data.ItemKey;
			json["IA"] = data.Amount;
			// ExpireTimeTS is read back with Convert.ToInt32. A value above int.MaxValue throws
			// OverflowException on read.
			json["E"] = data.ExpireTimeTS;
		}

		/// <summary>
		/// 우편함 데이터 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_MailboxMemberData(ref MailboxMemberData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				data.MailNo = Convert.ToInt64(json["M"]);
			}

			if (json.ContainsKey("C") && (null != json["C"]))
			{
				// Category and Type are unboxed directly with (int), so the parser must deliver
				// them as boxed int.
				data.Category = (eMailTab)((int)json["C"]);
			}

			if (json.ContainsKey("T") && (null != json["T"]))
			{
				data.Type = (eMailType)((int)json["T"]);
			}

			if (json.ContainsKey("II") && (null != json["II"]))
			{
				data.FromImageIndex = Convert.ToInt32(json["II"]);
			}
			if (json.ContainsKey("NK") && (null != json["NK"]))
			{
				data.FromNickname = (string)json["NK"];
			}
			
			if (json.ContainsKey("PI") && (null != json["PI"]))
			{
				data.FromProfileImageUrl = (string)json["PI"];
			}
			
			if (json.ContainsKey("PN") && (null != json["PN"]))
			{
				data.FromProfileName = (string)json["PN"];
			}

			if (json.ContainsKey("D") && (null != json["D"]))
			{
				data.Details = (string)json["D"];
			}

			if (json.ContainsKey("IT") && (null != json["IT"]))
			{
				data.ItemType = (eItemType)((int)json["IT"]);
			}

			if (json.ContainsKey("IK") && (null != json["IK"]))
			{
				data.ItemKey = Convert.ToInt32(json["IK"]);
			}

			if (json.ContainsKey("IA") && (null != json["IA"]))
			{
				data.Amount = Convert.ToInt32(json["IA"]);
			}

			if (json.ContainsKey("E") && (null != json["E"]))
			{
				data.ExpireTimeTS = Convert.ToInt32(json["E"]);
			}
		}

		/// <summary>
		/// 게임 레벨 데이터 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_GameLevelData(GameLevelData data, ref Dictionary<string, object> json)
		{
			json["S"] = (int)data.Sport;
			json["L"] = data.Level;
		}

		/// <summary>
		/// 게임 레벨 데이터 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_GameLevelData(ref GameLevelData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Sport = (eSport)((int)json["S"]);
			}

			if (json.ContainsKey("L") && (null != json["L"]))
			{
				// Convert.ToByte limits the level to 0–255. For example, 256 throws
				// OverflowException instead of wrapping to 0.
				data.Level = Convert.ToByte(json["L"]);
			}
		}

		/// <summary>
		/// 구매 데이터 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_PurchaseData(PurchaseData data, ref Dictionary<string, object> json)
		{
			// Both purchase strings are optional. A null token produces no "PT" key at all rather
			// than a JSON null.
			if (null != data.DeveloperPayload)
			{
				json["DP"] = data.DeveloperPayload;
			}
			
			if (null != data.PurchaseToken)
			{
				json["PT"] = data.PurchaseToken;
			}
		}

		/// <summary>
		/// 구매 데이터 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_PurchaseData(ref PurchaseData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("DP") && (null != json["DP"]))
			{
				data.DeveloperPayload = (string)json["DP"];
			}

			if (json.ContainsKey("PT") && (null != json["PT"]))
			{
				data.PurchaseToken = (string)json["PT"];
			}
		}

		/// <summary>
		/// 에그리먼트 데이터 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_AgreementData(AgreementData data, ref Dictionary<string, object> json)
		{
			// Both flags are always written, so false is sent explicitly rather than omitted.
			json["A"] = data.AgreeToReceiveAd;
			json["NA"] = data.AgreeToReceiveNonAd;
		}

		/// <summary>
		/// 에그리먼트 데이터 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_AgreementData(ref AgreementData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("A") && (null != json["A"]))
			{
				data.AgreeToReceiveAd = Convert.ToBoolean(json["A"]);
			}
			if (json.ContainsKey("NA") && (null != json["NA"]))
			{
				data.AgreeToReceiveNonAd = Convert.ToBoolean(json["NA"]);
			}
		}

		/// <summary>
		/// 유저 데이터 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_UserMemberData(UserMemberData data, ref Dictionary<string, object> json)
		{
			// "P", "C", "I" and "N" mirror the BaseRank key letters, but this type is never merged
			// into a BaseRank dictionary here.
			json["P"] = data.Pebble;
			
			if (null != data.CountryCode)
			{
				json["C"] = data.CountryCode;
			}

			json["I"] = data.ImageIndex;

			if (null != data.Nickname)
			{
				json["N"] = data.Nickname;
			}
			
			json["CT"] = data.CountryTicket;
			json["NT"] = data.NicknameTicket;
		}

		/// <summary>
		/// 유저 데이터 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_UserMemberData(ref UserMemberData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("P") && (null != json["P"]))
			{
				data.Pebble = Convert.ToInt32(json["P"]);
			}

			if (json.ContainsKey("C") && (null != json["C"]))
			{
				data.CountryCode = (string)json["C"];
			}

			if (json.ContainsKey("I") && (null != json["I"]))
			{
				data.ImageIndex = Convert.ToInt32(json["I"]);
			}

			if (json.ContainsKey("N") && (null != json["N"]))
			{
				data.Nickname = (string)json["N"];
			}

			if (json.ContainsKey("CT") && (null != json["CT"]))
			{
				data.CountryTicket = Convert.ToInt32(json["CT"]);
			}

			if (json.ContainsKey("NT") && (null != json["NT"]))
			{
				data.NicknameTicket = Convert.ToInt32(json["NT"]);
			}
		}
		
		/// <summary>
		/// 메달 차이 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_MedalOffset(MedalOffset data, ref Dictionary<string, object> json)
		{
			// The three offset types share the keys "B", "A" and "V". Only GameLevelOffset reads
			// Before and After back as bytes.
			json["B"] = data.Before;
			json["A"] = data.After;
			json["V"] = data.Value;
		}

		/// <summary>
		/// 메달 차이 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_MedalOffset(ref MedalOffset data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("B") && (null != json["B"]))
			{
				data.Before = Convert.ToInt32(json["B"]);
			}

			if (json.ContainsKey("A") && (null != json["A"]))
			{
				data.After = Convert.ToInt32(json["A"]);
			}

			if (json.ContainsKey("V") && (null != json["V"]))
			{
				data.Value = Convert.ToInt32(json["V"]);
			}
		}

		/// <summary>
		/// 점수 차이 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_ScoreOffset(ScoreOffset data, ref Dictionary<string, object> json)
		{
			json["B"] = data.Before;
			json["A"] = data.After;
			json["V"] = data.Value;
		}

		/// <summary>
		/// 점수 차이 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_ScoreOffset(ref ScoreOffset data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("B") && (null != json["B"]))
			{
				data.Before = Convert.ToInt32(json["B"]);
			}

			if (json.ContainsKey("A") && (null != json["A"]))
			{
				data.After = Convert.ToInt32(json["A"]);
			}

			if (json.ContainsKey("V") && (null != json["V"]))
			{
				data.Value = Convert.ToInt32(json["V"]);
			}
		}

		/// <summary>
		/// 게임 레벨 차이 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_GameLevelOffset(GameLevelOffset data, ref Dictionary<string, object> json)
		{
			json["B"] = data.Before;
			json["A"] = data.After;
			json["V"] = data.Value;
		}

		/// <summary>
		/// 게임 레벨 차이 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_GameLevelOffset(ref GameLevelOffset data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("B") && (null != json["B"]))
			{
				// The level values must fit in 0–255. Value is read as int, so it can be negative
				// or larger than one level step.
				data.Before = Convert.ToByte(json["B"]);
			}

			if (json.ContainsKey("A") && (null != json["A"]))
			{
				data.After = Convert.ToByte(json["A"]);
			}

			if (json.ContainsKey("V") && (null != json["V"]))
			{
				data.Value = Convert.ToInt32(json["V"]);
			}
		}

		/// <summary>
		/// 아이템 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_ConsumableItemData(ConsumableItemData data, ref Dictionary<string, object> json)
		{
			// The enum item key is stored as its int value and read back by a direct unbox.
			json["K"] = (int)data.ItemKey;
			json["A"] = data.Amount;
			json["R"] = data.RemainTimeTS;			
		}

		/// <summary>
		/// 아이템 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_ConsumableItemData(ref ConsumableItemData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("K") && (null != json["K"]))
			{
				data.ItemKey = (eConsumableItem)((int)json["K"]);
			}

			if (json.ContainsKey("A") && (null != json["A"]))
			{
				data.Amount = Convert.ToInt32(json["A"]);
			}

			if (json.ContainsKey("R") && (null != json["R"]))
			{
				// The remaining time is read as int, so its range is limited to int.
				data.RemainTimeTS = Convert.ToInt32(json["R"]);
			}
		}
		
		/// <summary>
		/// 장비 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_EquipData(EquipData data, ref Dictionary<string, object> json)
		{
			json["S"] = (int)data.SportKey;
			json["L"] = data.Level;
			json["P"] = data.Point;
		}

		/// <summary>
		/// 장비 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_EquipData(ref EquipData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.SportKey = (eSport)((int)json["S"]);
			}

			if (json.ContainsKey("L") && (null != json["L"]))
			{
				data.Level = Convert.ToByte(json["L"]);
			}

			if (json.ContainsKey("P") && (null != json["P"]))
			{
				data.Point = Convert.ToInt32(json["P"]);
			}
		}

		/// <summary>
		/// 프로필 정보 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환하려는 데이터.</param>
		/// <param name="json">결과값이 들어갈 Json</param>
		public static void Serialize_ProfileData(ProfileData data, ref Dictionary<string, object> json)
		{
			// Type is always written, while Value is written only when it is not null.
			json["T"] = (int)data.Type;
			
			if (null != data.Value)
			{
				json["V"] = data.Value;
			}
		}

		/// <summary>
		/// 프로필 정보 Json 에서 변환 함수.
		/// </summary>
		/// <param name="data">변환하여 저장할 데이터</param>
		/// <param name="json">Json 데이터</param>
		public static void Deserialize_ProfileData(ref ProfileData data, Dictionary<string, object> json)
		{
			if (json.ContainsKey("T") && (null != json["T"]))
			{
				data.Type = (eProfile)((int)json["T"]);
			}

			if (json.ContainsKey("V") && (null != json["V"]))
			{
				data.Value = (string)json["V"];
			}
		}

		/// <summary>
		/// 크로스 프로모션에서 리워드가 오는 조건 검사 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_CrossPromotionRewardRequest(CrossPromotionRewardRequest data, ref Dictionary<string, object> json)
		{
			// Each Request/Notify serializer returns early on null, so the dictionary is only
			// touched for a real message.
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				// The header fields are written by the GarmeLia library, so key letters
				// used below must stay distinct from the ones it writes.
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 크로스 프로모션에서 리워드가 오는 조건 검사 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_CrossPromotionRewardRequest(ref CrossPromotionRewardRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				// pBaseRequset is a local variable, so a replacement object assigned through ref
				// here would not reach data.
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 크로스 프로모션에서 리워드가 오는 조건 검사 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_CrossPromotionRewardNotify(CrossPromotionRewardNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 크로스 프로모션에서 리워드가 오는 조건 검사 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_CrossPromotionRewardNotify(ref CrossPromotionRewardNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// LINE 리스트 갱신(친구를 끌어 왔음!) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_LINERefreshRequest(LINERefreshRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
			
			if (null != data.FriendIDs)
			{
				List<object> pFriendIDs = new List<object>();
				// Null friend IDs are left out, so the serialized list can be shorter than
				// FriendIDs.
				foreach (string pFriendID in data.FriendIDs)
				{
					if (null != pFriendID)
					{
						pFriendIDs.Add(pFriendID);
					}
				}
				json["F"] = pFriendIDs;
			}
			
			if (null != data.Name)
			{
				json["N"] = data.Name;
			}
			
			if (null != data.ImageUrl)
			{
				json["I"] = data.ImageUrl;
			}
		}

		/// <summary>
		/// Json 에서 LINE 리스트 갱신(친구를 끌어 왔음!) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_LINERefreshRequest(ref LINERefreshRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
			
			if (json.ContainsKey("F") && (null != json["F"]))
			{
				// The reader requires "F" to be a List<object>.
				List<object> pFriendIDs = (List<object>)json["F"];
				data.FriendIDs = new List<string>();
				// The foreach casts each element to string. A null element is added as null, and a
				// non-string element throws InvalidCastException.
				foreach (string pFriendID in pFriendIDs)
				{
					data.FriendIDs.Add(pFriendID);
				}
			}
			
			if (json.ContainsKey("N") && (null != json["N"]))
			{
				data.Name = (string)json["N"];
			}
			
			if (json.ContainsKey("I") && (null != json["I"]))
			{
				data.ImageUrl = (string)json["I"];
			}
		}

		/// <summary>
		/// LINE 리스트 갱신(친구를 끌어 왔음!) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_LINERefreshNotify(LINERefreshNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 LINE 리스트 갱신(친구를 끌어 왔음!) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_LINERefreshNotify(ref LINERefreshNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 장비 레벨 업(아이템 사용 포함) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_EquipLevelUpRequest(EquipLevelUpRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			// The sport enum is written as an int under "S".
			json["S"] = (int)data.SportKey;
		}

		/// <summary>
		/// Json 에서 장비 레벨 업(아이템 사용 포함) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_EquipLevelUpRequest(ref EquipLevelUpRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.SportKey = (eSport)((int)json["S"]);
			}
		}

		/// <summary>
		/// 장비 레벨 업(아이템 사용 포함) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_EquipLevelUpNotify(EquipLevelUpNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.Equip)
			{
				Dictionary<string, object> pEquip = new Dictionary<string, object>();
				Serialize_EquipData(data.Equip, ref pEquip);
				json["E"] = pEquip;
			}
		}

		/// <summary>
		/// Json 에서 장비 레벨 업(아이템 사용 포함) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_EquipLevelUpNotify(ref EquipLevelUpNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("E") && (null != json["E"]))
			{
				Dictionary<string, object> pEquip = (Dictionary<string, object>)json["E"];
				data.Equip = new EquipData();
				Deserialize_EquipData(ref data.Equip, pEquip);
			}
		}

		/// <summary>
		/// SNS 계정 교체(스위칭 포함) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_AccountSwitchRequest(AccountSwitchRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			// Selected is always written. GuestID and SNSID may each be missing from the JSON.
			json["S"] = (int)data.Selected;
			
			if (null != data.GuestID)
			{
				json["G"] = data.GuestID;
			}
			
			if (null != data.SNSID)
			{
				json["F"] = data.SNSID;
			}
		}

		/// <summary>
		/// Json 에서 SNS 계정 교체(스위칭 포함) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_AccountSwitchRequest(ref AccountSwitchRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				// eAccount is restored by a direct int unbox.
				data.Selected = (eAccount)((int)json["S"]);
			}
			
			if (json.ContainsKey("G") && (null != json["G"]))
			{
				data.GuestID = (string)json["G"];
			}
			
			if (json.ContainsKey("F") && (null != json["F"]))
			{
				data.SNSID = (string)json["F"];
			}
		}

		/// <summary>
		/// SNS 계정 교체(스위칭 포함) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_AccountSwitchNotify(AccountSwitchNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 SNS 계정 교체(스위칭 포함) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_AccountSwitchNotify(ref AccountSwitchNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 계정 정보 불러오기(로드) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_AccountLoadRequest(AccountLoadRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
			
			if (null != data.MemberID)
			{
				json["M"] = data.MemberID;
			}
		}

		/// <summary>
		/// Json 에서 계정 정보 불러오기(로드) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_AccountLoadRequest(ref AccountLoadRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				data.MemberID = (string)json["M"];
			}
		}

		/// <summary>
		/// 계정 정보 불러오기(로드) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_AccountLoadLNotify(AccountLoadLNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.Medal)
			{
				Dictionary<string, object> pMedal = new Dictionary<string, object>();
				Serialize_MedalData(data.Medal, ref pMedal);
				json["M"] = pMedal;
			}
			
			if (null != data.Scores)
			{
				List<object> pScores = new List<object>();
				// Null scores are skipped. Each score nests as an "S"/"W" dictionary.
				foreach (SportData pSport in data.Scores)
				{
					if (null != pSport)
					{
						Dictionary<string, object> pSportData = new Dictionary<string, object>();
						Serialize_SportData(pSport, ref pSportData);
						pScores.Add(pSportData);
					}
				}
				json["S"] = pScores;
			}
			// Pebble and Stamina are written after the nested objects. Dictionary key order does
			// not affect the result.
			json["P"] = data.Pebble;
			json["ST"] = data.Stamina;
		}

		/// <summary>
		/// Json 에서 계정 정보 불러오기(로드) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_AccountLoadLNotify(ref AccountLoadLNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pMedal = (Dictionary<string, object>)json["M"];
				data.Medal = new MedalData();
				Deserialize_MedalData(ref data.Medal, pMedal);
			}
			
			if (json.ContainsKey("S") && (null != json["S"]))
			{
				List<object> pScores = (List<object>)json["S"];
				data.Scores = new List<SportData>();
				foreach (object pObject in pScores)
				{
					Dictionary<string, object> pSportData = (Dictionary<string, object>)pObject;
					if (null != pSportData)
					{
						SportData pSport = new SportData();
						Deserialize_SportData(ref pSport, pSportData);
						data.Scores.Add(pSport);
					}
				}
			}

			if (json.ContainsKey("P") && (null != json["P"]))
			{
				data.Pebble = Convert.ToInt32(json["P"]);
			}

			if (json.ContainsKey("ST") && (null != json["ST"]))
			{
				data.Stamina = Convert.ToInt32(json["ST"]);
			}
		}

		/// <summary>
		/// 아이템 구입(구매) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ConsumableItemPurchaseRequest(ConsumableItemPurchaseRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["K"] = (int)data.ItemKey;
		}

		/// <summary>
		/// Json 에서 아이템 구입(구매) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ConsumableItemPurchaseRequest(ref ConsumableItemPurchaseRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("K") && (null != json["K"]))
			{
				data.ItemKey = (eConsumableItem)((int)json["K"]);
			}
		}

		/// <summary>
		/// 아이템 구입(구매) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ConsumableItemPurchaseNotify(ConsumableItemPurchaseNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.Item)
			{
				Dictionary<string, object> pItem = new Dictionary<string, object>();
				Serialize_ConsumableItemData(data.Item, ref pItem);
				json["C"] = pItem;
			}
		}

		/// <summary>
		/// Json 에서 아이템 구입(구매) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ConsumableItemPurchaseNotify(ref ConsumableItemPurchaseNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("C") && (null != json["C"]))
			{
				Dictionary<string, object> pItem = (Dictionary<string, object>)json["C"];
				data.Item = new ConsumableItemData();
				Deserialize_ConsumableItemData(ref data.Item, pItem);
			}
		}

		/// <summary>
		/// 크로스 프로모션 조회 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_CrossPromotionRequest(CrossPromotionRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 크로스 프로모션 조회 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_CrossPromotionRequest(ref CrossPromotionRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 크로스 프로모션 조회 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_CrossPromotionNotify(CrossPromotionNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.ImageUrl)
			{
				json["I"] = data.ImageUrl;
			}
			
			if (null != data.DownloadUrl)
			{
				json["D"] = data.DownloadUrl;
			}
		}

		/// <summary>
		/// Json 에서 크로스 프로모션 조회 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_CrossPromotionNotify(ref CrossPromotionNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("I") && (null != json["I"]))
			{
				data.ImageUrl = (string)json["I"];
			}
			
			if (json.ContainsKey("D") && (null != json["D"]))
			{
				data.DownloadUrl = (string)json["D"];
			}
		}

		/// <summary>
		/// Facebook 리스트 갱신(친구를 끌어 왔음!) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_FacebookRefreshRequest(FacebookRefreshRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
			
			if (null != data.FriendIDs)
			{
				List<object> pFriendIDs = new List<object>();
				foreach (string pFriendID in data.FriendIDs)
				{
					if (null != pFriendID)
					{
						pFriendIDs.Add(pFriendID);
					}
				}
				json["F"] = pFriendIDs;
			}
			
			if (null != data.Name)
			{
				json["N"] = data.Name;
			}
			
			if (null != data.ImageUrl)
			{
				json["I"] = data.ImageUrl;
			}
		}

		/// <summary>
		/// Json 에서 Facebook 리스트 갱신(친구를 끌어 왔음!) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_FacebookRefreshRequest(ref FacebookRefreshRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
			
			if (json.ContainsKey("F") && (null != json["F"]))
			{
				List<object> pFriendIDs = (List<object>)json["F"];
				data.FriendIDs = new List<string>();
				foreach (string pFriendID in pFriendIDs)
				{
					data.FriendIDs.Add(pFriendID);
				}
			}
			
			if (json.ContainsKey("N") && (null != json["N"]))
			{
				data.Name = (string)json["N"];
			}
			
			if (json.ContainsKey("I") && (null != json["I"]))
			{
				data.ImageUrl = (string)json["I"];
			}
		}

		/// <summary>
		/// Facebook 리스트 갱신(친구를 끌어 왔음!) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_FacebookRefreshNotify(FacebookRefreshNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 Facebook 리스트 갱신(친구를 끌어 왔음!) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_FacebookRefreshNotify(ref FacebookRefreshNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 게임이 끝났을 때 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_GameFinishRequest(GameFinishRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			// Medal is sent as the enum's int value, and AiPoint as a float.
			json["M"] = (int)data.Medal;
			json["A"] = data.AiPoint;
		}

		/// <summary>
		/// Json 에서 게임이 끝났을 때 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_GameFinishRequest(ref GameFinishRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("M") && (null != json["M"]))
			{
				data.Medal = (eMedal)((int)json["M"]);
			}

			if (json.ContainsKey("A") && (null != json["A"]))
			{
				// A direct (float) unbox succeeds only for a boxed float. A double from a JSON
				// parser throws InvalidCastException.
				data.AiPoint = (float)json["A"];
			}
		}

		/// <summary>
		/// 게임이 끝났을 때 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_GameFinishNotify(GameFinishNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			// "M" holds the player's own rank and "B" the rank below. Both nest as RankSport
			// dictionaries, so their inner keys can match the outer ones without a clash.
			json["R"] = data.IsRiseRank;
			
			if (null != data.MyRank)
			{
				Dictionary<string, object> pMyRank = new Dictionary<string, object>();
				Serialize_RankSport(data.MyRank, ref pMyRank);
				json["M"] = pMyRank;
			}
			
			if (null != data.BelowRank)
			{
				Dictionary<string, object> pBelow = new Dictionary<string, object>();
				Serialize_RankSport(data.BelowRank, ref pBelow);
				json["B"] = pBelow;
			}
			
			if (null != data.Offset)
			{
				Dictionary<string, object> pScoreOffset = new Dictionary<string, object>();
				Serialize_ScoreOffset(data.Offset, ref pScoreOffset);
				json["O"] = pScoreOffset;
			}
			
			if (null != data.Medal)
			{
				Dictionary<string, object> pMedal = new Dictionary<string, object>();
				Serialize_SimpleMedal(data.Medal, ref pMedal);
				// The medal summary uses "ME" because "M" is already taken by MyRank in this
				// message.
				json["ME"] = pMedal;
			}

			json["EL"] = data.IsEquipLevelUp;
			
			if (null != data.Equip)
			{
				Dictionary<string, object> pEquip = new Dictionary<string, object>();
				Serialize_EquipData(data.Equip, ref pEquip);
				json["E"] = pEquip;
			}
			
			if (null != data.GameLevelOffset)
			{
				Dictionary<string, object> pGameLevVevel = new Dictionary<string, object>();
				Serialize_GameLevelOffset(data.GameLevelOffset, ref pGameLevVevel);
				// Level changes nest under "GL". Their Before and After values must fit in a byte
				// when read back.
				json["GL"] = pGameLevVevel;
			}
		}

		/// <summary>
		/// Json 에서 게임이 끝났을 때 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_GameFinishNotify(ref GameFinishNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("R") && (null != json["R"]))
			{
				data.IsRiseRank = Convert.ToBoolean(json["R"]);
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pRankSport = (Dictionary<string, object>)json["M"];
				data.MyRank = new RankSport();
				// A fresh RankSport is created before filling it, so missing keys fall back to the
				// constructor defaults.
				Deserialize_RankSport(ref data.MyRank, pRankSport);
			}
			
			if (json.ContainsKey("B") && (null != json["B"]))
			{
				Dictionary<string, object> pRankSport = (Dictionary<string, object>)json["B"];
				data.BelowRank = new RankSport();
				Deserialize_RankSport(ref data.BelowRank, pRankSport);
			}
			
			if (json.ContainsKey("O") && (null != json["O"]))
			{
				Dictionary<string, object> pScoreOffset = (Dictionary<string, object>)json["O"];
				data.Offset = new ScoreOffset();
				Deserialize_ScoreOffset(ref data.Offset, pScoreOffset);
			}
			
			if (json.ContainsKey("ME") && (null != json["ME"]))
			{
				Dictionary<string, object> pMedal = (Dictionary<string, object>)json["ME"];
				data.Medal = new SimpleMedal();
				Deserialize_SimpleMedal(ref data.Medal, pMedal);
			}
			
			if (json.ContainsKey("EL") && (null != json["EL"]))
			{
				data.IsEquipLevelUp = Convert.ToBoolean(json["EL"]);
			}
			
			if (json.ContainsKey("E") && (null != json["E"]))
			{
				Dictionary<string, object> pEquip = (Dictionary<string, object>)json["E"];
				data.Equip = new EquipData();
				Deserialize_EquipData(ref data.Equip, pEquip);
			}
			
			if (json.ContainsKey("GL") && (null != json["GL"]))
			{
				Dictionary<string, object> pGameLevel = (Dictionary<string, object>)json["GL"];
				data.GameLevelOffset = new GameLevelOffset();
				Deserialize_GameLevelOffset(ref data.GameLevelOffset, pGameLevel);
			}
		}

		/// <summary>
		/// 게임이 시작됐을 때 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_GameStartRequest(GameStartRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["S"] = (int)data.Sport;
			json["F"] = (int)data.Friend;
			
			if (null != data.Items)
			{
				List<object> pItems = new List<object>();
				// Items are written as bare ints with no wrapping dictionary.
				foreach (eConsumableItem pItem in data.Items)
				{
					pItems.Add((int)pItem);
				}
				json["C"] = pItems;
			}
		}

		/// <summary>
		/// Json 에서 게임이 시작됐을 때 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_GameStartRequest(ref GameStartRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Sport = (eSport)((int)json["S"]);
			}
			
			if (json.ContainsKey("F") && (null != json["F"]))
			{
				data.Friend = (eFriend)((int)json["F"]);
			}
			
			if (json.ContainsKey("C") && (null != json["C"]))
			{
				List<object> pItems = (List<object>)json["C"];
				data.Items = new List<eConsumableItem>();
				foreach (object pObject in pItems)
				{
					// Each item must be a boxed int. A boxed long or double throws, and a null
					// element throws NullReferenceException when unboxed.
					data.Items.Add((eConsumableItem)((int)pObject));
				}
			}
		}

		/// <summary>
		/// 게임이 시작됐을 때 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_GameStartNotify(GameStartNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.Matches)
			{
				List<object> pMatches = new List<object>();
				foreach (MatchingData pMatch in data.Matches)
				{
					if (null != pMatch)
					{
						Dictionary<string, object> pMatchingData = new Dictionary<string, object>();
						Serialize_MatchingData(pMatch, ref pMatchingData);
						pMatches.Add(pMatchingData);
					}
				}
				json["M"] = pMatches;
			}

			// "S" here carries Stamina, not a sport. Key meaning depends on the message type.
			json["S"] = data.Stamina;
			json["R"] = data.MyRank;
			json["L"] = data.Level;
			
			if (null != data.UsedItems)
			{
				List<object> pUsedItems = new List<object>();
				foreach (ConsumableItemData pItem in data.UsedItems)
				{
					if (null != pItem)
					{
						Dictionary<string, object> pConsumableItemData = new Dictionary<string, object>();
						Serialize_ConsumableItemData(pItem, ref pConsumableItemData);
						pUsedItems.Add(pConsumableItemData);
					}
				}
				json["U"] = pUsedItems;
			}

			// AiPoint is read back with a direct float unbox.
			json["A"] = data.AiPoint;
		}

		/// <summary>
		/// Json 에서 게임이 시작됐을 때 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_GameStartNotify(ref GameStartNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				List<object> pMatches = (List<object>)json["M"];
				data.Matches = new List<MatchingData>();
				foreach (object pObject in pMatches)
				{
					Dictionary<string, object> pMatchingData = (Dictionary<string, object>)pObject;
					if (null != pMatchingData)
					{
						MatchingData pMatch = new MatchingData();
						Deserialize_MatchingData(ref pMatch, pMatchingData);
						data.Matches.Add(pMatch);
					}
				}
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Stamina = Convert.ToInt32(json["S"]);
			}

			if (json.ContainsKey("R") && (null != json["R"]))
			{
				data.MyRank = Convert.ToInt32(json["R"]);
			}

			if (json.ContainsKey("L") && (null != json["L"]))
			{
				// The level must fit in 0–255 when read.
				data.Level = Convert.ToByte(json["L"]);
			}
			
			if (json.ContainsKey("U") && (null != json["U"]))
			{
				List<object> pUsedItems = (List<object>)json["U"];
				data.UsedItems = new List<ConsumableItemData>();
				foreach (object pObject in pUsedItems)
				{
					Dictionary<string, object> pConsumableItemData = (Dictionary<string, object>)pObject;
					if (null != pConsumableItemData)
					{
						ConsumableItemData pItem = new ConsumableItemData();
						Deserialize_ConsumableItemData(ref pItem, pConsumableItemData);
						data.UsedItems.Add(pItem);
					}
				}
			}

			if (json.ContainsKey("A") && (null != json["A"]))
			{
				data.AiPoint = (float)json["A"];
			}
		}

		/// <summary>
		/// LINE 타임라인 등록(공유하기용) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_LINETimelineRequest(LINETimelineRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
			
			if (null != data.AccessToken)
			{
				json["T"] = data.AccessToken;
			}
			
			if (null != data.Device)
			{
				json["D"] = data.Device;
			}
			
			if (null != data.Region)
			{
				json["R"] = data.Region;
			}
			
			if (null != data.ObjectText)
			{
				json["O"] = data.ObjectText;
			}
			
			// FeedNo is always written, even when it is zero.
			json["F"] = data.FeedNo;
		}

		/// <summary>
		/// Json 에서 LINE 타임라인 등록(공유하기용) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_LINETimelineRequest(ref LINETimelineRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
			
			if (json.ContainsKey("T") && (null != json["T"]))
			{
				data.AccessToken = (string)json["T"];
			}
			
			if (json.ContainsKey("D") && (null != json["D"]))
			{
				data.Device = (string)json["D"];
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				data.Region = (string)json["R"];
			}
			
			if (json.ContainsKey("O") && (null != json["O"]))
			{
				data.ObjectText = (string)json["O"];
			}

			if (json.ContainsKey("F") && (null != json["F"]))
			{
				data.FeedNo = Convert.ToInt32(json["F"]);
			}
		}

		/// <summary>
		/// LINE 타임라인 등록(공유하기용) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_LINETimelineNotify(LINETimelineNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 LINE 타임라인 등록(공유하기용) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_LINETimelineNotify(ref LINETimelineNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 우편 수신함 로드 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_MailboxLoadRequest(MailboxLoadRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 우편 수신함 로드 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_MailboxLoadRequest(ref MailboxLoadRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 우편 수신함 로드 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_MailboxLoadNotify(MailboxLoadNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.MailList)
			{
				List<object> pMails = new List<object>();
				foreach (MailboxMemberData pMail in data.MailList)
				{
					if (null != pMail)
					{
						Dictionary<string, object> pMailboxMemberData = new Dictionary<string, object>();
						Serialize_MailboxMemberData(pMail, ref pMailboxMemberData);
						pMails.Add(pMailboxMemberData);
					}
				}
				json["M"] = pMails;
			}
		}

		/// <summary>
		/// Json 에서 우편 수신함 로드 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_MailboxLoadNotify(ref MailboxLoadNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				List<object> pMails = (List<object>)json["M"];
				data.MailList = new List<MailboxMemberData>();
				foreach (object pObject in pMails)
				{
					Dictionary<string, object> pMailboxMemberData = (Dictionary<string, object>)pObject;
					if (null != pMailboxMemberData)
					{
						MailboxMemberData pMail = new MailboxMemberData();
						Deserialize_MailboxMemberData(ref pMail, pMailboxMemberData);
						data.MailList.Add(pMail);
					}
				}
			}
		}

		/// <summary>
		/// 우편 수신함에서 보기 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_MailboxReceiveRequest(MailboxReceiveRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
			
			if (null != data.MailList)
			{
				List<object> pMails = new List<object>();
				// Mail numbers are written as boxed longs, one per list element.
				foreach (long pMail in data.MailList)
				{
					pMails.Add(pMail);
				}
				json["M"] = pMails;
			}
		}

		/// <summary>
		/// Json 에서 우편 수신함에서 보기 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_MailboxReceiveRequest(ref MailboxReceiveRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				List<object> pMails = (List<object>)json["M"];
				data.MailList = new List<long>();
				foreach (object pObject in pMails)
				{
					// Convert.ToInt64 accepts any numeric boxed type, so each element may arrive
					// as int, long or double.
					data.MailList.Add(Convert.ToInt64(pObject));
				}
			}
		}

		/// <summary>
		/// 우편 수신함에서 보기 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_MailboxReceiveNotify(MailboxReceiveNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 우편 수신함에서 보기 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_MailboxReceiveNotify(ref MailboxReceiveNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 사용자 정보 변경(프로필 변경) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ProfileChangeRequest(ProfileChangeRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
			
			if (null != data.Datas)
			{
				List<object> pDatas = new List<object>();
				foreach (ProfileData pData in data.Datas)
				{
					if (null != pData)
					{
						Dictionary<string, object> pProfileData = new Dictionary<string, object>();
						Serialize_ProfileData(pData, ref pProfileData);
						pDatas.Add(pProfileData);
					}
				}
				// Null profile entries are dropped before sending.
				json["D"] = pDatas;
			}
		}

		/// <summary>
		/// Json 에서 사용자 정보 변경(프로필 변경) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ProfileChangeRequest(ref ProfileChangeRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
			
			if (json.ContainsKey("D") && (null != json["D"]))
			{
				List<object> pDatas = (List<object>)json["D"];
				data.Datas = new List<ProfileData>();
				foreach (object pObject in pDatas)
				{
					Dictionary<string, object> pProfileData = (Dictionary<string, object>)pObject;
					if (null != pProfileData)
					{
						ProfileData pData = new ProfileData();
						Deserialize_ProfileData(ref pData, pProfileData);
						data.Datas.Add(pData);
					}
				}
			}
		}

		/// <summary>
		/// 사용자 정보 변경(프로필 변경) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ProfileChangeNotify(ProfileChangeNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			// These flags are always written. A missing key on read leaves the previous value in
			// place.
			json["C"] = data.HasCountryTicket;
			json["N"] = data.HasNicknameTicket;
			json["P"] = data.Pebble;
		}

		/// <summary>
		/// Json 에서 사용자 정보 변경(프로필 변경) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ProfileChangeNotify(ref ProfileChangeNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("C") && (null != json["C"]))
			{
				data.HasCountryTicket = Convert.ToBoolean(json["C"]);
			}

			if (json.ContainsKey("N") && (null != json["N"]))
			{
				data.HasNicknameTicket = Convert.ToBoolean(json["N"]);
			}

			if (json.ContainsKey("P") && (null != json["P"]))
			{
				data.Pebble = Convert.ToInt32(json["P"]);
			}
		}

		/// <summary>
		/// 사용자 정보 로드(프로필 정보 로드) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ProfileLoadRequest(ProfileLoadRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 사용자 정보 로드(프로필 정보 로드) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ProfileLoadRequest(ref ProfileLoadRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 사용자 정보 로드(프로필 정보 로드) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ProfileLoadNotify(ProfileLoadNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.Scores)
			{
				List<object> pScores = new List<object>();
				foreach (BestScore pScore in data.Scores)
				{
					if (null != pScore)
					{
						Dictionary<string, object> pBestScore = new Dictionary<string, object>();
						Serialize_BestScore(pScore, ref pBestScore);
						pScores.Add(pBestScore);
					}
				}
				json["S"] = pScores;
			}

			json["C"] = data.HasCountryTicket;
			json["N"] = data.HasNicknameTicket;
		}

		/// <summary>
		/// Json 에서 사용자 정보 로드(프로필 정보 로드) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ProfileLoadNotify(ref ProfileLoadNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("S") && (null != json["S"]))
			{
				List<object> pScores = (List<object>)json["S"];
				data.Scores = new List<BestScore>();
				foreach (object pObject in pScores)
				{
					Dictionary<string, object> pBestScore = (Dictionary<string, object>)pObject;
					if (null != pBestScore)
					{
						BestScore pScore = new BestScore();
						Deserialize_BestScore(ref pScore, pBestScore);
						data.Scores.Add(pScore);
					}
				}
			}

			if (json.ContainsKey("C") && (null != json["C"]))
			{
				data.HasCountryTicket = Convert.ToBoolean(json["C"]);
			}

			if (json.ContainsKey("N") && (null != json["N"]))
			{
				data.HasNicknameTicket = Convert.ToBoolean(json["N"]);
			}
		}

		/// <summary>
		/// OnOff 설정(PUSH 정보 변경) Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_PushOnOffRequest(PushOnOffRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["A"] = data.IsOnOffAd;
			json["NA"] = data.IsOnOffNightAd;
			// UpdateDate is stored as a DateTime object. The reader passes it to
			// Convert.ToDateTime, which also parses a string using the current culture.
			json["U"] = data.UpdateDate;
		}

		/// <summary>
		/// Json 에서 OnOff 설정(PUSH 정보 변경) Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_PushOnOffRequest(ref PushOnOffRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("A") && (null != json["A"]))
			{
				data.IsOnOffAd = Convert.ToBoolean(json["A"]);
			}

			if (json.ContainsKey("NA") && (null != json["NA"]))
			{
				data.IsOnOffNightAd = Convert.ToBoolean(json["NA"]);
			}

			if (json.ContainsKey("U") && (null != json["U"]))
			{
				// A string that does not parse as a date throws FormatException.
				data.UpdateDate = Convert.ToDateTime(json["U"]);
			}
		}

		/// <summary>
		/// OnOff 설정(PUSH 정보 변경) Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_PushOnOffNotify(PushOnOffNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 OnOff 설정(PUSH 정보 변경) Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_PushOnOffNotify(ref PushOnOffNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 보상센터 수령 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RewardCenterRequest(RewardCenterRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 보상센터 수령 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RewardCenterRequest(ref RewardCenterRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 보상센터 수령 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RewardCenterNotify(RewardCenterNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.ReceivedItem)
			{
				Dictionary<string, object> pReceivedItem = new Dictionary<string, object>();
				Serialize_ItemInfo(data.ReceivedItem, ref pReceivedItem);
				// The received item nests under "R" as a "T"/"K"/"V" dictionary.
				json["R"] = pReceivedItem;
			}
		}

		/// <summary>
		/// Json 에서 보상센터 수령 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RewardCenterNotify(ref RewardCenterNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				Dictionary<string, object> pReceivedItem = (Dictionary<string, object>)json["R"];
				data.ReceivedItem = new ItemInfo();
				Deserialize_ItemInfo(ref data.ReceivedItem, pReceivedItem);
			}
		}

		/// <summary>
		/// 상점물품 구입 종료 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ShopPurchaseEndRequest(ShopPurchaseEndRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
			
			if (null != data.AccessToken)
			{
				json["A"] = data.AccessToken;
			}
			
			if (null != data.PurchaseInfo)
			{
				Dictionary<string, object> pPurchaseInfo = new Dictionary<string, object>();
				Serialize_PurchaseData(data.PurchaseInfo, ref pPurchaseInfo);
				// Purchase data nests under "P", while the access token is sent flat under "A".
				json["P"] = pPurchaseInfo;
			}

			json["S"] = data.ShopID;
			// IsLine and ShopID are always written. Region uses "RG" because "R" is not used in
			// this message.
			json["IL"] = data.IsLine;
			
			if (null != data.Region)
			{
				json["RG"] = data.Region;
			}
		}

		/// <summary>
		/// Json 에서 상점물품 구입 종료 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ShopPurchaseEndRequest(ref ShopPurchaseEndRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
			
			if (json.ContainsKey("A") && (null != json["A"]))
			{
				data.AccessToken = (string)json["A"];
			}
			
			if (json.ContainsKey("P") && (null != json["P"]))
			{
				Dictionary<string, object> pPurchaseInfo = (Dictionary<string, object>)json["P"];
				data.PurchaseInfo = new PurchaseData();
				Deserialize_PurchaseData(ref data.PurchaseInfo, pPurchaseInfo);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.ShopID = Convert.ToInt32(json["S"]);
			}

			if (json.ContainsKey("IL") && (null != json["IL"]))
			{
				data.IsLine = Convert.ToBoolean(json["IL"]);
			}
			
			if (json.ContainsKey("RG") && (null != json["RG"]))
			{
				data.Region = (string)json["RG"];
			}
		}

		/// <summary>
		/// 상점물품 구입 종료 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ShopPurchaseEndNotify(ShopPurchaseEndNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 상점물품 구입 종료 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ShopPurchaseEndNotify(ref ShopPurchaseEndNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 메달 국가별 랭킹 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankMedalCountryRequest(RankMedalCountryRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 메달 국가별 랭킹 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankMedalCountryRequest(ref RankMedalCountryRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 메달 국가별 랭킹 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankMedalCountryNotify(RankMedalCountryNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			// EndTimeTS is read back as int.
			json["E"] = data.EndTimeTS;
			
			if (null != data.Ranks)
			{
				List<object> pRanks = new List<object>();
				foreach (RankMedal pRank in data.Ranks)
				{
					if (null != pRank)
					{
						Dictionary<string, object> pRankMedal = new Dictionary<string, object>();
						Serialize_RankMedal(pRank, ref pRankMedal);
						pRanks.Add(pRankMedal);
					}
				}
				// Ranks and MyRank each nest BaseRank fields plus "P" and "M". Null ranks are
				// dropped.
				json["R"] = pRanks;
			}
			
			if (null != data.MyRank)
			{
				Dictionary<string, object> pRankMedal = new Dictionary<string, object>();
				Serialize_RankMedal(data.MyRank, ref pRankMedal);
				// MyRank is a separate object under "M", not an index into the "R" list.
				json["M"] = pRankMedal;
			}
		}

		/// <summary>
		/// Json 에서 메달 국가별 랭킹 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankMedalCountryNotify(ref RankMedalCountryNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("E") && (null != json["E"]))
			{
				data.EndTimeTS = Convert.ToInt32(json["E"]);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				List<object> pRanks = (List<object>)json["R"];
				data.Ranks = new List<RankMedal>();
				foreach (object pObject in pRanks)
				{
					Dictionary<string, object> pRankMedal = (Dictionary<string, object>)pObject;
					if (null != pRankMedal)
					{
						RankMedal pRank = new RankMedal();
						Deserialize_RankMedal(ref pRank, pRankMedal);
						data.Ranks.Add(pRank);
					}
				}
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pRankMedal = (Dictionary<string, object>)json["M"];
				data.MyRank = new RankMedal();
				Deserialize_RankMedal(ref data.MyRank, pRankMedal);
			}
		}

		/// <summary>
		/// 메달 친구 랭킹 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankMedalFriendRequest(RankMedalFriendRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 메달 친구 랭킹 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankMedalFriendRequest(ref RankMedalFriendRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 메달 친구 랭킹 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankMedalFriendNotify(RankMedalFriendNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			json["E"] = data.EndTimeTS;
			
			if (null != data.Ranks)
			{
				List<object> pRanks = new List<object>();
				foreach (RankMedal pRank in data.Ranks)
				{
					if (null != pRank)
					{
						Dictionary<string, object> pRankMedal = new Dictionary<string, object>();
						Serialize_RankMedal(pRank, ref pRankMedal);
						pRanks.Add(pRankMedal);
					}
				}
				json["R"] = pRanks;
			}
			
			if (null != data.MyRank)
			{
				Dictionary<string, object> pRankMedal = new Dictionary<string, object>();
				Serialize_RankMedal(data.MyRank, ref pRankMedal);
				json["M"] = pRankMedal;
			}
		}

		/// <summary>
		/// Json 에서 메달 친구 랭킹 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankMedalFriendNotify(ref RankMedalFriendNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("E") && (null != json["E"]))
			{
				data.EndTimeTS = Convert.ToInt32(json["E"]);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				List<object> pRanks = (List<object>)json["R"];
				data.Ranks = new List<RankMedal>();
				foreach (object pObject in pRanks)
				{
					Dictionary<string, object> pRankMedal = (Dictionary<string, object>)pObject;
					if (null != pRankMedal)
					{
						RankMedal pRank = new RankMedal();
						Deserialize_RankMedal(ref pRank, pRankMedal);
						data.Ranks.Add(pRank);
					}
				}
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pRankMedal = (Dictionary<string, object>)json["M"];
				data.MyRank = new RankMedal();
				Deserialize_RankMedal(ref data.MyRank, pRankMedal);
			}
		}

		/// <summary>
		/// 메달 페이스북 랭킹 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankMedalFacebookRequest(RankMedalFacebookRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 메달 페이스북 랭킹 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankMedalFacebookRequest(ref RankMedalFacebookRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 메달 페이스북 랭킹 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankMedalFacebookNofity(RankMedalFacebookNofity data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			json["E"] = data.EndTimeTS;
			
			if (null != data.Ranks)
			{
				List<object> pRanks = new List<object>();
				foreach (RankMedal pRank in data.Ranks)
				{
					if (null != pRank)
					{
						Dictionary<string, object> pRankMedal = new Dictionary<string, object>();
						Serialize_RankMedal(pRank, ref pRankMedal);
						pRanks.Add(pRankMedal);
					}
				}
				json["R"] = pRanks;
			}
			
			if (null != data.MyRank)
			{
				Dictionary<string, object> pRankMedal = new Dictionary<string, object>();
				Serialize_RankMedal(data.MyRank, ref pRankMedal);
				json["M"] = pRankMedal;
			}
		}

		/// <summary>
		/// Json 에서 메달 페이스북 랭킹 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankMedalFacebookNofity(ref RankMedalFacebookNofity data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("E") && (null != json["E"]))
			{
				data.EndTimeTS = Convert.ToInt32(json["E"]);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				List<object> pRanks = (List<object>)json["R"];
				data.Ranks = new List<RankMedal>();
				foreach (object pObject in pRanks)
				{
					Dictionary<string, object> pRankMedal = (Dictionary<string, object>)pObject;
					if (null != pRankMedal)
					{
						RankMedal pRank = new RankMedal();
						Deserialize_RankMedal(ref pRank, pRankMedal);
						data.Ranks.Add(pRank);
					}
				}
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pRankMedal = (Dictionary<string, object>)json["M"];
				data.MyRank = new RankMedal();
				Deserialize_RankMedal(ref data.MyRank, pRankMedal);
			}
		}

		/// <summary>
		/// 메달 전체 랭킹 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankWorldRequest(RankWorldRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 메달 전체 랭킹 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankWorldRequest(ref RankWorldRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 메달 전체 랭킹 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankWorldNotify(RankWorldNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			json["E"] = data.EndTimeTS;
			
			if (null != data.Ranks)
			{
				List<object> pRanks = new List<object>();
				foreach (RankMedal pRank in data.Ranks)
				{
					if (null != pRank)
					{
						Dictionary<string, object> pRankMedal = new Dictionary<string, object>();
						Serialize_RankMedal(pRank, ref pRankMedal);
						pRanks.Add(pRankMedal);
					}
				}
				json["R"] = pRanks;
			}
			
			if (null != data.MyRank)
			{
				Dictionary<string, object> pRankMedal = new Dictionary<string, object>();
				Serialize_RankMedal(data.MyRank, ref pRankMedal);
				json["M"] = pRankMedal;
			}
		}

		/// <summary>
		/// Json 에서 메달 전체 랭킹 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankWorldNotify(ref RankWorldNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("E") && (null != json["E"]))
			{
				data.EndTimeTS = Convert.ToInt32(json["E"]);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				List<object> pRanks = (List<object>)json["R"];
				data.Ranks = new List<RankMedal>();
				foreach (object pObject in pRanks)
				{
					Dictionary<string, object> pRankMedal = (Dictionary<string, object>)pObject;
					if (null != pRankMedal)
					{
						RankMedal pRank = new RankMedal();
						Deserialize_RankMedal(ref pRank, pRankMedal);
						data.Ranks.Add(pRank);
					}
				}
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pRankMedal = (Dictionary<string, object>)json["M"];
				data.MyRank = new RankMedal();
				Deserialize_RankMedal(ref data.MyRank, pRankMedal);
			}
		}

		/// <summary>
		/// 랭킹 결과 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankResultRequest(RankResultRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["F"] = (int)data.Friend;
		}

		/// <summary>
		/// Json 에서 랭킹 결과 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankResultRequest(ref RankResultRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("F") && (null != json["F"]))
			{
				data.Friend = (eFriend)((int)json["F"]);
			}
		}

		/// <summary>
		/// 랭킹 결과 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankResultNotify(RankResultNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.RankResult)
			{
				Dictionary<string, object> pRankResult = new Dictionary<string, object>();
				Serialize_RankResult(data.RankResult, ref pRankResult);
				json["R"] = pRankResult;
			}
		}

		/// <summary>
		/// Json 에서 랭킹 결과 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankResultNotify(ref RankResultNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				Dictionary<string, object> pRankResult = (Dictionary<string, object>)json["R"];
				data.RankResult = new RankResult();
				Deserialize_RankResult(ref data.RankResult, pRankResult);
			}
		}

		/// <summary>
		/// 종목별 국가별 랭킹 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankSportCountryRequest(RankSportCountryRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["S"] = (int)data.Sport;
		}

		/// <summary>
		/// Json 에서 종목별 국가별 랭킹 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankSportCountryRequest(ref RankSportCountryRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Sport = (eSport)((int)json["S"]);
			}
		}

		/// <summary>
		/// 종목별 국가별 랭킹 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankSportCountryNotify(RankSportCountryNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			json["E"] = data.EndTimeTS;
			
			if (null != data.Ranks)
			{
				List<object> pRanks = new List<object>();
				foreach (RankSport pRank in data.Ranks)
				{
					if (null != pRank)
					{
						Dictionary<string, object> pRankSport = new Dictionary<string, object>();
						Serialize_RankSport(pRank, ref pRankSport);
						pRanks.Add(pRankSport);
					}
				}
				json["R"] = pRanks;
			}
			
			if (null != data.MyRank)
			{
				Dictionary<string, object> pRankSport = new Dictionary<string, object>();
				Serialize_RankSport(data.MyRank, ref pRankSport);
				json["M"] = pRankSport;
			}
		}

		/// <summary>
		/// Json 에서 종목별 국가별 랭킹 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankSportCountryNotify(ref RankSportCountryNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("E") && (null != json["E"]))
			{
				data.EndTimeTS = Convert.ToInt32(json["E"]);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				List<object> pRanks = (List<object>)json["R"];
				data.Ranks = new List<RankSport>();
				foreach (object pObject in pRanks)
				{
					Dictionary<string, object> pRankSport = (Dictionary<string, object>)pObject;
					if (null != pRankSport)
					{
						RankSport pRank = new RankSport();
						Deserialize_RankSport(ref pRank, pRankSport);
						data.Ranks.Add(pRank);
					}
				}
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pRankSport = (Dictionary<string, object>)json["M"];
				data.MyRank = new RankSport();
				Deserialize_RankSport(ref data.MyRank, pRankSport);
			}
		}

		/// <summary>
		/// 종목별 페이스북 랭킹 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankSportFacebookRequest(RankSportFacebookRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["S"] = (int)data.Sport;
		}

		/// <summary>
		/// Json 에서 종목별 페이스북 랭킹 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankSportFacebookRequest(ref RankSportFacebookRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Sport = (eSport)((int)json["S"]);
			}
		}

		/// <summary>
		/// 종목별 페이스북 랭킹 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankSportFacebookNotify(RankSportFacebookNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			json["E"] = data.EndTimeTS;
			
			if (null != data.Ranks)
			{
				List<object> pRanks = new List<object>();
				foreach (RankSport pRank in data.Ranks)
				{
					if (null != pRank)
					{
						Dictionary<string, object> pRankSport = new Dictionary<string, object>();
						Serialize_RankSport(pRank, ref pRankSport);
						pRanks.Add(pRankSport);
					}
				}
				json["R"] = pRanks;
			}
			
			if (null != data.MyRank)
			{
				Dictionary<string, object> pRankSport = new Dictionary<string, object>();
				Serialize_RankSport(data.MyRank, ref pRankSport);
				json["M"] = pRankSport;
			}
		}

		/// <summary>
		/// Json 에서 종목별 페이스북 랭킹 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankSportFacebookNotify(ref RankSportFacebookNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("E") && (null != json["E"]))
			{
				data.EndTimeTS = Convert.ToInt32(json["E"]);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				List<object> pRanks = (List<object>)json["R"];
				data.Ranks = new List<RankSport>();
				foreach (object pObject in pRanks)
				{
					Dictionary<string, object> pRankSport = (Dictionary<string, object>)pObject;
					if (null != pRankSport)
					{
						RankSport pRank = new RankSport();
						Deserialize_RankSport(ref pRank, pRankSport);
						data.Ranks.Add(pRank);
					}
				}
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pRankSport = (Dictionary<string, object>)json["M"];
				data.MyRank = new RankSport();
				Deserialize_RankSport(ref data.MyRank, pRankSport);
			}
		}

		/// <summary>
		/// 종목별 친구 랭킹 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankSportFriendRequest(RankSportFriendRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["S"] = (int)data.Sport;
		}

		/// <summary>
		/// Json 에서 종목별 친구 랭킹 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankSportFriendRequest(ref RankSportFriendRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Sport = (eSport)((int)json["S"]);
			}
		}

		/// <summary>
		/// 종목별 친구 랭킹 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankSportFriendNotify(RankSportFriendNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			json["E"] = data.EndTimeTS;
			
			if (null != data.Ranks)
			{
				List<object> pRanks = new List<object>();
				foreach (RankSport pRank in data.Ranks)
				{
					if (null != pRank)
					{
						Dictionary<string, object> pRankSport = new Dictionary<string, object>();
						Serialize_RankSport(pRank, ref pRankSport);
						pRanks.Add(pRankSport);
					}
				}
				json["R"] = pRanks;
			}
			
			if (null != data.MyRank)
			{
				Dictionary<string, object> pRankSport = new Dictionary<string, object>();
				Serialize_RankSport(data.MyRank, ref pRankSport);
				json["M"] = pRankSport;
			}
		}

		/// <summary>
		/// Json 에서 종목별 친구 랭킹 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankSportFriendNotify(ref RankSportFriendNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("E") && (null != json["E"]))
			{
				data.EndTimeTS = Convert.ToInt32(json["E"]);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				List<object> pRanks = (List<object>)json["R"];
				data.Ranks = new List<RankSport>();
				foreach (object pObject in pRanks)
				{
					Dictionary<string, object> pRankSport = (Dictionary<string, object>)pObject;
					if (null != pRankSport)
					{
						RankSport pRank = new RankSport();
						Deserialize_RankSport(ref pRank, pRankSport);
						data.Ranks.Add(pRank);
					}
				}
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pRankSport = (Dictionary<string, object>)json["M"];
				data.MyRank = new RankSport();
				Deserialize_RankSport(ref data.MyRank, pRankSport);
			}
		}

		/// <summary>
		/// 종목별 전체 랭킹 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankSportWorldRequest(RankSportWorldRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["S"] = (int)data.Sport;
		}

		/// <summary>
		/// Json 에서 종목별 전체 랭킹 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankSportWorldRequest(ref RankSportWorldRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Sport = (eSport)((int)json["S"]);
			}
		}

		/// <summary>
		/// 종목별 전체 랭킹 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_RankSportWorldNotify(RankSportWorldNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}

			json["E"] = data.EndTimeTS;
			
			if (null != data.Ranks)
			{
				List<object> pRanks = new List<object>();
				foreach (RankSport pRank in data.Ranks)
				{
					if (null != pRank)
					{
						Dictionary<string, object> pRankSport = new Dictionary<string, object>();
						Serialize_RankSport(pRank, ref pRankSport);
						pRanks.Add(pRankSport);
					}
				}
				json["R"] = pRanks;
			}
			
			if (null != data.MyRank)
			{
				Dictionary<string, object> pRankSport = new Dictionary<string, object>();
				Serialize_RankSport(data.MyRank, ref pRankSport);
				json["M"] = pRankSport;
			}
		}

		/// <summary>
		/// Json 에서 종목별 전체 랭킹 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_RankSportWorldNotify(ref RankSportWorldNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}

			if (json.ContainsKey("E") && (null != json["E"]))
			{
				data.EndTimeTS = Convert.ToInt32(json["E"]);
			}
			
			if (json.ContainsKey("R") && (null != json["R"]))
			{
				List<object> pRanks = (List<object>)json["R"];
				data.Ranks = new List<RankSport>();
				foreach (object pObject in pRanks)
				{
					Dictionary<string, object> pRankSport = (Dictionary<string, object>)pObject;
					if (null != pRankSport)
					{
						RankSport pRank = new RankSport();
						Deserialize_RankSport(ref pRank, pRankSport);
						data.Ranks.Add(pRank);
					}
				}
			}
			
			if (json.ContainsKey("M") && (null != json["M"]))
			{
				Dictionary<string, object> pRankSport = (Dictionary<string, object>)json["M"];
				data.MyRank = new RankSport();
				Deserialize_RankSport(ref data.MyRank, pRankSport);
			}
		}

		/// <summary>
		/// 상점물품 구입 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ShopPurchaseRequest(ShopPurchaseRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["S"] = data.ShopID;
		}

		/// <summary>
		/// Json 에서 상점물품 구입 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ShopPurchaseRequest(ref ShopPurchaseRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.ShopID = Convert.ToInt32(json["S"]);
			}
		}

		/// <summary>
		/// 상점물품 구입 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ShopPurchaseNotify(ShopPurchaseNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 상점물품 구입 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ShopPurchaseNotify(ref ShopPurchaseNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 상점물품 구입 시작 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ShopPurchaseStartRequest(ShopPurchaseStartRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			json["S"] = data.ShopID;
		}

		/// <summary>
		/// Json 에서 상점물품 구입 시작 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ShopPurchaseStartRequest(ref ShopPurchaseStartRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.ShopID = Convert.ToInt32(json["S"]);
			}
		}

		/// <summary>
		/// 상점물품 구입 시작 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_ShopPurchaseStartNotify(ShopPurchaseStartNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 상점물품 구입 시작 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_ShopPurchaseStartNotify(ref ShopPurchaseStartNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 스테미나 요청 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_StaminaDemandRequest(StaminaDemandRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
			
			if (null != data.Friends)
			{
				List<object> pFriends = new List<object>();
				foreach (long pFriend in data.Friends)
				{
					pFriends.Add(pFriend);
				}
				json["F"] = pFriends;
			}
		}

		/// <summary>
		/// Json 에서 스테미나 요청 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_StaminaDemandRequest(ref StaminaDemandRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
			
			if (json.ContainsKey("F") && (null != json["F"]))
			{
				List<object> pFriends = (List<object>)json["F"];
				data.Friends = new List<long>();
				foreach (object pObject in pFriends)
				{
					data.Friends.Add(Convert.ToInt64(pObject));
				}
			}
		}

		/// <summary>
		/// 스테미나 요청 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_StaminaDemandNotify(StaminaDemandNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 스테미나 요청 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_StaminaDemandNotify(ref StaminaDemandNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 스테미나 보내기 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_StaminaGiftRequest(StaminaGiftRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
			
			if (null != data.Friends)
			{
				List<object> pFriends = new List<object>();
				foreach (long pFriend in data.Friends)
				{
					pFriends.Add(pFriend);
				}
				json["F"] = pFriends;
			}
		}

		/// <summary>
		/// Json 에서 스테미나 보내기 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_StaminaGiftRequest(ref StaminaGiftRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
			
			if (json.ContainsKey("F") && (null != json["F"]))
			{
				List<object> pFriends = (List<object>)json["F"];
				data.Friends = new List<long>();
				foreach (object pObject in pFriends)
				{
					data.Friends.Add(Convert.ToInt64(pObject));
				}
			}
		}

		/// <summary>
		/// 스테미나 보내기 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_StaminaGiftNotify(StaminaGiftNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 스테미나 보내기 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_StaminaGiftNotify(ref StaminaGiftNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}

		/// <summary>
		/// 계정 정보 동기화 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_SynchronizationRequest(SynchronizationRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}

			// Store, OS and Friend are enums sent as ints. Friend uses "FD" because "F" carries
			// the SNS ID here.
			json["S"] = (int)data.Store;
			json["O"] = (int)data.OSType;
			
			if (null != data.LanguageCode)
			{
				json["L"] = data.LanguageCode;
			}
			
			if (null != data.DeviceID)
			{
				json["D"] = data.DeviceID;
			}
			
			if (null != data.Version)
			{
				json["V"] = data.Version;
			}

			json["FD"] = (int)data.Friend;
			
			if (null != data.AccessToken)
			{
				json["A"] = data.AccessToken;
			}
			
			if (null != data.SNSID)
			{
				json["F"] = data.SNSID;
			}
		}

		/// <summary>
		/// Json 에서 계정 정보 동기화 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_SynchronizationRequest(ref SynchronizationRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}

			if (json.ContainsKey("S") && (null != json["S"]))
			{
				data.Store = (eStore)((int)json["S"]);
			}

			if (json.ContainsKey("O") && (null != json["O"]))
			{
				data.OSType = (eOS)((int)json["O"]);
			}
			
			if (json.ContainsKey("L") && (null != json["L"]))
			{
				data.LanguageCode = (string)json["L"];
			}
			
			if (json.ContainsKey("D") && (null != json["D"]))
			{
				data.DeviceID = (string)json["D"];
			}
			
			if (json.ContainsKey("V") && (null != json["V"]))
			{
				data.Version = (string)json["V"];
			}

			if (json.ContainsKey("FD") && (null != json["FD"]))
			{
				data.Friend = (eFriend)((int)json["FD"]);
			}
			
			if (json.ContainsKey("A") && (null != json["A"]))
			{
				data.AccessToken = (string)json["A"];
			}
			
			if (json.ContainsKey("F") && (null != json["F"]))
			{
				data.SNSID = (string)json["F"];
			}
		}

		/// <summary>
		/// 계정 정보 동기화 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_SynchronizationNotify(SynchronizationNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
			
			if (null != data.CountryCode)
			{
				json["CC"] = data.CountryCode;
			}

			json["II"] = data.ImageIndex;
			
			if (null != data.Nickname)
			{
				json["NK"] = data.Nickname;
			}

			json["ST"] = data.Stamina;
			// Remaining times are sent as they are held. On read, RST is narrowed to int while RC
			// is read as Int64.
			json["RST"] = data.RemainStaminaTimeTS;
			json["PB"] = data.Pebble;
			json["RC"] = data.RemainRewardCenterTimeTS;
			
			if (null != data.Medal)
			{
				Dictionary<string, object> pMedal = new Dictionary<string, object>();
				Serialize_SimpleMedal(data.Medal, ref pMedal);
				json["ME"] = pMedal;
			}

			json["IR"] = data.IsResult;
			json["IM"] = data.IsMail;
			// "N" is IsNewbie here, while "NK" is the nickname. The reader must use the same
			// pairing.
			json["N"] = data.IsNewbie;
			
			if (null != data.Items)
			{
				List<object> pItems = new List<object>();
				foreach (ConsumableItemData pItem in data.Items)
				{
					if (null != pItem)
					{
						Dictionary<string, object> pConsumableItemData = new Dictionary<string, object>();
						Serialize_ConsumableItemData(pItem, ref pConsumableItemData);
						pItems.Add(pConsumableItemData);
					}
				}
				json["C"] = pItems;
			}
			
			if (null != data.Equips)
			{
				List<object> pEquips = new List<object>();
				foreach (EquipData pEquip in data.Equips)
				{
					if (null != pEquip)
					{
						Dictionary<string, object> pEquipData = new Dictionary<string, object>();
						Serialize_EquipData(pEquip, ref pEquipData);
						pEquips.Add(pEquipData);
					}
				}
				json["E"] = pEquips;
			}
			
			json["IE"] = data.IsDoubleEvent;
			
			if (null != data.CountryByIP)
			{
				json["CBI"] = data.CountryByIP;
			}
			
			if (null != data.GameLevels)
			{
				List<object> pGameLevels = new List<object>();
				foreach (GameLevelData pLevel in data.GameLevels)
				{
					if (null != pLevel)
					{
						Dictionary<string, object> pGameLevelData = new Dictionary<string, object>();
						Serialize_GameLevelData(pLevel, ref pGameLevelData);
						pGameLevels.Add(pGameLevelData);
					}
				}
				json["GL"] = pGameLevels;
			}

			// The review-server and low-version flags are always written, even when false.
			json["IRS"] = data.IsReviewServer;
			
			if (null != data.ClientReviewUrl)
			{
				json["RU"] = data.ClientReviewUrl;
			}

			json["IL"] = data.IsLowVersion;
			
			if (null != data.PromotionImageUrl)
			{
				json["PI"] = data.PromotionImageUrl;
			}
			
			if (null != data.PromotionDownloadUrl)
			{
				json["PD"] = data.PromotionDownloadUrl;
			}

			json["IP"] = data.IsPromotionReward;
		}

		/// <summary>
		/// Json 에서 계정 정보 동기화 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_SynchronizationNotify(ref SynchronizationNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
			
			if (json.ContainsKey("CC") && (null != json["CC"]))
			{
				data.CountryCode = (string)json["CC"];
			}

			if (json.ContainsKey("II") && (null != json["II"]))
			{
				data.ImageIndex = Convert.ToInt32(json["II"]);
			}
			
			if (json.ContainsKey("NK") && (null != json["NK"]))
			{
				data.Nickname = (string)json["NK"];
			}

			if (json.ContainsKey("ST") && (null != json["ST"]))
			{
				data.Stamina = Convert.ToInt32(json["ST"]);
			}

			if (json.ContainsKey("RST") && (null != json["RST"]))
			{
				data.RemainStaminaTimeTS = Convert.ToInt32(json["RST"]);
			}

			if (json.ContainsKey("PB") && (null != json["PB"]))
			{
				data.Pebble = Convert.ToInt32(json["PB"]);
			}

			if (json.ContainsKey("RC") && (null != json["RC"]))
			{
				// RC is read as Int64, unlike the other remaining times, which are read as int.
				data.RemainRewardCenterTimeTS = Convert.ToInt64(json["RC"]);
			}
			
			if (json.ContainsKey("ME") && (null != json["ME"]))
			{
				Dictionary<string, object> pMedal = (Dictionary<string, object>)json["ME"];
				data.Medal = new SimpleMedal();
				Deserialize_SimpleMedal(ref data.Medal, pMedal);
			}

			if (json.ContainsKey("IR") && (null != json["IR"]))
			{
				data.IsResult = Convert.ToBoolean(json["IR"]);
			}

			if (json.ContainsKey("IM") && (null != json["IM"]))
			{
				data.IsMail = Convert.ToBoolean(json["IM"]);
			}

			if (json.ContainsKey("N") && (null != json["N"]))
			{
				data.IsNewbie = Convert.ToBoolean(json["N"]);
			}
			
			// "C" is a list of consumable item dictionaries. Null elements are skipped on read.
			if (json.ContainsKey("C") && (null != json["C"]))
			{
				List<object> pItems = (List<object>)json["C"];
				data.Items = new List<ConsumableItemData>();
				foreach (object pObject in pItems)
				{
					Dictionary<string, object> pConsumableItemData = (Dictionary<string, object>)pObject;
					if (null != pConsumableItemData)
					{
						ConsumableItemData pItem = new ConsumableItemData();
						Deserialize_ConsumableItemData(ref pItem, pConsumableItemData);
						data.Items.Add(pItem);
					}
				}
			}
			
			// "E" is a list of equipment here, while in EquipLevelUpNotify the same key holds a
			// single object.
			if (json.ContainsKey("E") && (null != json["E"]))
			{
				List<object> pEquips = (List<object>)json["E"];
				data.Equips = new List<EquipData>();
				foreach (object pObject in pEquips)
				{
					Dictionary<string, object> pEquipData = (Dictionary<string, object>)pObject;
					if (null != pEquipData)
					{
						EquipData pEquip = new EquipData();
						Deserialize_EquipData(ref pEquip, pEquipData);
						data.Equips.Add(pEquip);
					}
				}
			}

			if (json.ContainsKey("IE") && (null != json["IE"]))
			{
				data.IsDoubleEvent = Convert.ToBoolean(json["IE"]);
			}
			
			if (json.ContainsKey("CBI") && (null != json["CBI"]))
			{
				data.CountryByIP = (string)json["CBI"];
			}
			
			if (json.ContainsKey("GL") && (null != json["GL"]))
			{
				List<object> pGameLevels = (List<object>)json["GL"];
				data.GameLevels = new List<GameLevelData>();
				foreach (object pObject in pGameLevels)
				{
					Dictionary<string, object> pGameLevelData = (Dictionary<string, object>)pObject;
					if (null != pGameLevelData)
					{
						GameLevelData pGameLevel = new GameLevelData();
						Deserialize_GameLevelData(ref pGameLevel, pGameLevelData);
						data.GameLevels.Add(pGameLevel);
					}
				}
			}

			if (json.ContainsKey("IRS") && (null != json["IRS"]))
			{
				data.IsReviewServer = Convert.ToBoolean(json["IRS"]);
			}
			
			if (json.ContainsKey("RU") && (null != json["RU"]))
			{
				data.ClientReviewUrl = (string)json["RU"];
			}

			if (json.ContainsKey("IL") && (null != json["IL"]))
			{
				data.IsLowVersion = Convert.ToBoolean(json["IL"]);
			}
			
			if (json.ContainsKey("PI") && (null != json["PI"]))
			{
				data.PromotionImageUrl = (string)json["PI"];
			}
			
			if (json.ContainsKey("PD") && (null != json["PD"]))
			{
				data.PromotionDownloadUrl = (string)json["PD"];
			}

			if (json.ContainsKey("IP") && (null != json["IP"]))
			{
				data.IsPromotionReward = Convert.ToBoolean(json["IP"]);
			}
		}

		/// <summary>
		/// 웹뷰 시작 Request 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_WebViewRequest(WebViewRequest data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(pBaseRequset, ref json);
			}
		}

		/// <summary>
		/// Json 에서 웹뷰 시작 Request 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_WebViewRequest(ref WebViewRequest data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseRequest pBaseRequset = (GarmeLia.Common.BaseRequest)data;
			if (null != pBaseRequset)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref pBaseRequset, json);
			}
		}

		/// <summary>
		/// 웹뷰 시작 Notify 에서 Json 으로 변환 함수.
		/// </summary>
		/// <param name="data">변환할 내용.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Serialize_WebViewNotify(WebViewNotify data, ref Dictionary<string, object> json)
		{
			if (null == data) return;

			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(pBaseNotify, ref json);
			}
		}

		/// <summary>
		/// Json 에서 웹뷰 시작 Notify 로 변환 함수.
		/// </summary>
		/// <param name="data">변환 할 곳.</param>
		/// <param name="json">변환 할 Json.</param>
		public static void Deserialize_WebViewNotify(ref WebViewNotify data, Dictionary<string, object> json)
		{
			// 기본
			GarmeLia.Common.BaseNotify pBaseNotify = (GarmeLia.Common.BaseNotify)data;
			if (null != pBaseNotify)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref pBaseNotify, json);
			}
		}
	}
}
