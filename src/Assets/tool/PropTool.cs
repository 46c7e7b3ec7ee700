/*
 * Looks up one display field of a prop from its numeric id. The hundreds digit of the id picks the
 * config table: 1 for Weapon, 2 for Bag, 3 for RoleModel and 4 for Lantern. Then a key string
 * picks which field to return. getPropIcon builds on this by turning the icon field into an
 * "Icon/" resource path and handing it to Tool.getObjectResource with an optional parent
 * transform.
 */
using Assets.Scripts.tool;
using DataBase;
using System;
using UnityEngine;
using com.obrerio.miner.pbm;
namespace Assets.tool
{
    class PropTool
    {
        /// <summary>
        /// Every field of the matching table is read first, and only then is one chosen by type.
        /// Unmatched categories or keys fall through to string.Empty.
        /// </summary>
        public static string getConfigByPropid(string type, int sid)
        {
            string icon = string.Empty;//图标地址
            string model = String.Empty;//模型地址
            string propType = String.Empty;//道具类型
            string name = String.Empty;//道具名字
            string description = String.Empty;//道具描述

            // Integer division keeps only the hundreds digit, so sid 105 gives 1 (weapon) and sid
            // 499 gives 4. Ids below 100, negative ids or ids of 500 and up match no branch, so
            // every field stays empty.
            if (sid / 100 == 1)//武器
            {
                icon = Weapon.getBySid(sid).PropIcon;
                model = Weapon.getBySid(sid).PropMod;
                name = Weapon.getBySid(sid).Name;
                // The category reported is the PropType name text, such as "WEAPON". Its enum
                // number is not used, and that number differs from the hundreds digit (WEAPON is 4
                // but the weapon digit is 1).
                propType = PropType.WEAPON.ToString();
                description = Weapon.getBySid(sid).PropDsc;
            }
            else if (sid / 100 == 2)//背包
            {
                icon = Bag.getBySid(sid).PropIcon;
                model = Bag.getBySid(sid).PropMod;
                name = Bag.getBySid(sid).Name;
                propType = PropType.BAG.ToString();
                description = Bag.getBySid(sid).PropDsc;
            }
            else if (sid / 100 == 4)//灯笼
            {
                icon = Lantern.getBySid(sid).PropIcon;
                model = Lantern.getBySid(sid).PropMod;
                name = Lantern.getBySid(sid).Name;
                propType = PropType.LANTERN.ToString();
                description = Lantern.getBySid(sid).PropDsc;
            }
            else if (sid / 100 == 3)//角色
            {
                icon = RoleModel.getBySid(sid).PropIcon;
                model = RoleModel.getBySid(sid).PropMod;
                name = RoleModel.getBySid(sid).Name;
                propType = PropType.ROLE_MODEL.ToString();
                description = RoleModel.getBySid(sid).PropDsc;
            }

            // The keys must match exactly and are case-sensitive: "icon", "propMod", "type",
            // "name", "propDsc".
            if (type == "icon")
            {
                return icon;
            }
            else if (type == "propMod")
            {
                return model;
            }
            else if (type == "type")
            {
                return propType;
            }
            else if (type == "name")
            {
                return name;
            }
            else if (type == "propDsc")
            {
                return description;
            }
            return string.Empty;

        }

        /// <summary>
        /// 获取商品图标
        /// </summary>
        /// <param name="sid">商品id</param>
        /// <param name="tran">父类物体的Transform</param>
        public static GameObject getPropIcon(int sid, Transform tran = null)
        {
            // For an id outside every category, the icon lookup gives an empty string, so the path
            // passed on is just "Icon/".
            return Tool.getObjectResource("Icon/" + getConfigByPropid("icon", sid), tran);
        }
    }
}
