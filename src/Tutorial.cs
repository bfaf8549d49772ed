/*
 * Base tutorial step with a description; subclasses override Enter, CheckComplete and OnComplete,
 * and by default a step never completes.
 */
using UnityEngine;

public class Tutorial
{
    public string description;

    public Tutorial()
    {
    }

    public virtual bool CheckComplete()
    {
        return false;
    }

    // 初始化各个类中相关变量
    public virtual void Enter()
    {

    }

    // 清除各个类的数据，用于跳过直接析构,如destroy相关的物体
    public virtual void OnComplete()
    {

    }
}
