/*
 * Component that keeps a tile value and a tile list on a scene object.
 */
using System.Collections.Generic;
using UnityEngine;

//游戏对象属性类，每个麻将类对应的游戏对象都挂载此属性类
public class MjValueAttribute: MonoBehaviour
{
    public MaJiang MjAttribute;
    public List<MaJiang> MjAttributeList;
}
