/*
 * Records a freehand stroke on a UI object into a LineRenderer. A press clears the line and starts
 * drawing. Each frame while drawing, the mouse position goes through the UI camera and is appended
 * if it is far enough from the last point, and release stops drawing. Lua is told on press and
 * release through UIManager and can read the stroke back through GetPointsCount and
 * GetPointByIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UI.Controller;
using SLua;

[CustomLuaClass]
public class LineDrawer : MonoBehaviour 
{
    private float pointMinDistance = 2f;//划线经过的点之间最小距离

    private LineRenderer liner;//划线组件

    private List<Vector2> points;//记录划线经过的点
    private bool drawing;//是否划线中
    private Camera uiCamera;

    private void Awake()
    {
        // Requires a child named "Line" carrying a LineRenderer; without it this line throws and
        // the press and release bindings below are never made.
        liner = transform.Find("Line").GetComponent<LineRenderer>();//划线渲染组件
        liner.positionCount = 0;//划线渲染的点为0
        points = new List<Vector2>();//记录划线经过的点为空
        drawing = false;//是否划线中
        uiCamera = UtilTools.GetUICamera();
        ButtonEventListener.Bind(gameObject, "onPress", StartDraw, 0, "");
        ButtonEventListener.Bind(gameObject, "onUp", EndDraw, 0, "");
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="minDistance">划线经过的点之间最小距离</param>
    /// <param name="width">划线宽度</param>
    public void InitDrawer(float minDistance, float width)
    {
        pointMinDistance = minDistance;
        liner.startWidth = width;
        liner.endWidth = width;
    }

    /// <summary>
    /// 获取划线经过的点的数量 不能在划线中或者划线没结束就用，可能获取不到最后一个点
    /// </summary>
    /// <returns></returns>
    public int GetPointsCount()
    {
        return liner.positionCount;
    }

    /// <summary>
    /// 获取第i个点 0~pointscount-1
    /// 不能在划线中或者划线没结束就用，可能获取不到最后一个点
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Vector2 GetPointByIndex(int index)
    {
        // An index at or past the count returns Vector2.zero; the z of the stored position is
        // dropped.
        if (liner.positionCount > index)
        {
            return liner.GetPosition(index);
        }
        else
        {
            return Vector2.zero;
        }
    }

    void Start()
    {
    }

    void Update()
    {
        if (drawing)
        {
            Draw();
        }
    }

    /// <summary>
    /// 开始划线
    /// </summary>
    /// <param name="go"></param>
    /// <param name="iParam"></param>
    /// <param name="sParam"></param>
    void StartDraw(GameObject go, int iParam, string sParam)
    {
        UIManager.CallLuaFuncCall("LineDrawer:StartDraw", gameObject);
        ResetLiner();
        drawing = true;
    }
    void Draw()
    {
        // The point is in the UI camera's world space, so pointMinDistance is measured in world
        // units as well.
        Vector2 p = uiCamera.ScreenToWorldPoint(Input.mousePosition);
        AddPoint(p);
    }

    //结束划线
    void EndDraw(GameObject go, int iParam, string sParam)
    {
        UIManager.CallLuaFuncCall("CheckLine:DrawComplete", gameObject);
        drawing = false;
    }
    void AddPoint(Vector2 newPoint)
    {
        // The distance check starts only once two points exist, so the first two samples are
        // always kept; after that, with minDistance 2, a point 1.5 from the last is dropped.
        if (points.Count > 1 && Vector2.Distance(newPoint, points[points.Count - 1]) < pointMinDistance)
        {
            return;//和上一个点距离太近，则不记录
        }

        points.Add(newPoint);

        liner.positionCount = points.Count;
        liner.SetPosition(points.Count - 1, newPoint);
    }

    /// <summary>
    /// 重置划线，清空记录的点
    /// </summary>
    public void ResetLiner()
    {
        // Also stops drawing, so calling it mid-stroke ends the stroke until the next press.
        liner.positionCount = 0;
        points.Clear();
        drawing = false;
    }
}
