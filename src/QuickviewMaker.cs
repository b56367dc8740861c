using System;

[Serializable]
public class QuickviewMaker : UnityEngine.MonoBehaviour
{
    private bool isEnabled;
    private XMLFunctions xmlFunctionsReference;
    private ObjectInspectionCamera objectInspectionScript;
    private SelectionFunctions selectionFunctionsReference;

    public string timelineStr;

    public QuickviewMaker()
    {
        isEnabled = true;
    }

    public virtual void Awake()
    {
        UnityEngine.GameObject camera = null;

        camera = UnityEngine.GameObject.Find("Main Camera");

        xmlFunctionsReference = (XMLFunctions)this.GetComponent("XMLFunctions");
        selectionFunctionsReference = (SelectionFunctions)this.GetComponent("SelectionFunctions");

        objectInspectionScript = (ObjectInspectionCamera)camera.GetComponent("ObjectInspectionCamera");
    }

    public virtual void Update()
    {
        if(isEnabled && UnityEngine.Input.GetKeyDown("q"))
        {
            timelineStr = "";

            UnityEngine.GameObject model = null;

            timelineStr = (timelineStr +
            ("{0|1|cameraMove|" +
            (objectInspectionScript.pivotPosition.x + "|" +
            (objectInspectionScript.pivotPosition.y + "|" +
            (objectInspectionScript.pivotPosition.z + "|" +
            (objectInspectionScript.x + "|" +
            (objectInspectionScript.y + "|" +
            (objectInspectionScript.distance + "}"))))))));

            model = UnityEngine.GameObject.Find("component");
            if(model != null)
            {
                checkObjectVisibility(model);
            }

            for(int sel = 0; sel < selectionFunctionsReference.selectedObjects.length; sel++)
            {
                if(!checkParentSelection((selectionFunctionsReference.selectedObjects[sel] as UnityEngine.GameObject)))
                {
                    timelineStr = (timelineStr + ("{0||select|" + ((selectionFunctionsReference.selectedObjects[sel] as UnityEngine.GameObject).name +
                    "}")));
                }
            }

            UnityEngine.Application.ExternalCall("quickviewResponse", timelineStr);
        }
    }

    //see if this object's parent is also selected (so that doesn't get added twice)
    public virtual bool checkParentSelection(UnityEngine.GameObject obj)
    {
        for(int sel = 0; sel < selectionFunctionsReference.selectedObjects.length; sel++)
        {
            if(obj.transform.parent != null && ((selectionFunctionsReference.selectedObjects[sel] as UnityEngine.GameObject).name == obj.transform.parent.name))
            {
                return true;
            }
        }
        return false;
    }

    public virtual void checkObjectVisibility(UnityEngine.GameObject gm)
    {
        if(gm.name.IndexOf("Pin") != - 1)
        {
            return;
        }

        if(checkGroupVisibility(gm) == true)
        {
            //hides entire group
            timelineStr = (timelineStr + ("{0||disableRender|" + (gm.name +
            "}")));
        }
        else if(checkObjectTransparency(gm) == true)
        {
            //makes entire group transparent
            timelineStr = (timelineStr + ("{0||transparent|" + (gm.name +
            "}")));
        }
        else if(gm.renderer != null && !gm.renderer.enabled)
        {
            //this is just plain hiding
            timelineStr = (timelineStr + ("{0||disableRender|" + (gm.name +
            "}")));
        }
        else
        {
            //if not, look at children
            foreach(UnityEngine.Transform child in gm.transform)
            {
                checkObjectVisibility(child.gameObject);
            }
        }
    }

    //group object visibility is basically if parent is set to not render, no children render, if parent is set to render, they all render
    //object visibility is if object is directly set to render, it renders, and that's it.
    public virtual bool checkGroupVisibility(UnityEngine.GameObject gm)
    {
        bool isHidden = true;
        if(gm.renderer != null && gm.renderer.enabled)
        {
            //this is the root node of the group visibility tree, so if this is set to render, the entire group will be rendering
            isHidden = false;
        }
        else if(gm.renderer == null)
        {
            //if not, only if everything down the hierarchy is rendering false
            //with recursion
            foreach(UnityEngine.Transform child in gm.transform)
            {
                if(!checkGroupVisibility(child.gameObject))
                {
                    isHidden = false;
                }
            }
        }

        return isHidden;
    }

    public virtual bool checkObjectTransparency(UnityEngine.GameObject gm)
    {
        bool isTransparent = true;

        if(gm.tag == "transObject" || gm.renderer == null)
        {
            foreach(UnityEngine.Transform child in gm.transform)
            {
                if(!checkObjectTransparency(child.gameObject))
                {
                    isTransparent = false;
                }
            }
        }
        else
        {
            isTransparent = false;
        }

        return isTransparent;
    }
}
