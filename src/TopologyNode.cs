/*
 * Wraps a Mission as a node in a dependency graph. AddChild links a child and raises that child's
 * private indegree, and ReduceChildIndegree lowers the count of every child once this node is
 * finished. IsValidToActive lets the mission start only when its precondition, if present, passes
 * and the indegree has fallen below 1.
 */
using System.Collections.Generic;

/// <summary>
/// 拓扑节点类
/// </summary>
public class TopologyNode {
    public Mission mission;
    public List<TopologyNode> childNodeList;
    public bool hasVisited;

    private int indegree;

    public TopologyNode(Mission mission) {
        this.mission = mission;
        childNodeList = new List<TopologyNode>();
        indegree = 0;
        hasVisited = false;
    }

    public void AddChild(TopologyNode childNode) {
        if (childNode != null) {
            childNodeList.Add(childNode);
            childNode.IncreaseIndegree();
        }
    }

    void IncreaseIndegree() {
        indegree++;
    }

    /// <summary>
    /// 判断任务节点是否可达
    /// </summary>
    /// <returns></returns>
    public bool IsValidToActive() {
        if (mission.precondition != null && !mission.precondition.CheckPrecondition()) {
            return false;
        }
        return indegree < 1;
    }

    /// <summary>
    /// 标记已完成任务状态，子节点入度减一
    /// </summary>
    public void ReduceChildIndegree() {
        for (int i = 0; i < childNodeList.Count; i++) {
            childNodeList [i].ReduceIndegree();
        }
    }

    public void ReduceIndegree() {
        indegree--;
    }
}
