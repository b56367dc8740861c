/*
 * Declares the contract for reading and changing the main controller's shared state: input and key
 * flags, click and drag positions, the camera, light and body objects with the body's starting
 * pose, menu and GUI readiness, frame-rate figures, renderer, color and duplicate tables, the
 * joystick and wheel, shaders and gender. Other components depend on these methods rather than on
 * a concrete class, so the implementer is the one place where this state lives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface mainInterface
{
	bool getShiftDown();
	GameObject getMainCameraObj();
	GameObject getMainLightObj();
	bool getSelectionLock();
	bool getMenuVisible();
	bool getReadyForGUI();
	float getCurrentFPS();
	float getFrameRateThreshold();
	float getPreviousFPS();
	void setMenuVisible(bool val);
	void setShiftDown(bool newValue);
	void setSelectionLock(bool newValue);
	void setReadyForGUI(bool newValue);
	void setLastActivityTime(float newValue);
	void setWheelEnabled(bool newValue);
	bool getWheelEnabled();
	GameObject getFullBody();
	Vector3 getInitBodyPosition();
	Quaternion getInitBodyRotation();
	float getTransLevel();
	
	/// <summary>
	/// Plain exception objects and grouped ExceptionList entries are kept as two separate lists.
	/// </summary>
	List<GameObject> getExceptionObjects();
	List<ExceptionList> getExceptionObjectLists();
	
	/// <summary>
	/// Typed as Component[] rather than Renderer[], so using renderer members on an element needs a
	/// cast.
	/// </summary>
	Component[] getAllRenderers();
	Hashtable getDuplicateObjects();
	Vector3 getClickVector();
	GameObject getGUICamera();
	bool getMouseClickOverGUI();
	bool getMouseDownOnBody();
	float getMouseDownTime();
	GameObject getFadePlane();
	bool getTDown();
	float getClickX();
	float getClickY();
	
	GameObject getJoystick();
	GameObject getWheel();
	
	Hashtable getColorHash();
	bool getNavigation();
	bool getIsMouseDown();
	bool getSpaceDown();
	bool getMiddleMouseDown();
	bool getXDown();
	bool getYDown();
	bool getDoubleClick();
	bool getPDown();
	bool getDisplayButtons();
	Texture2D getSecretTex();
	bool getParentSelect();
	Vector3 getP();
	Vector3 getQ();
	float getDragBodySpeed();
	
	float getInitScreenHeight();
	
	bool getJoystickEnabled();
	
	/// <summary>
	/// Only some getters have a matching setter; getFullBody, getColorHash and the frame-rate
	/// values, for example, can only be read.
	/// </summary>
	void setMouseClickOverGUI(bool newValue);
	void setMouseDownOnBody(bool newValue);
	void setClickVector(Vector3 newValue);
	void setRightMouseDownSavePosition(bool newValue);
	void setDisplayButtons(bool newValue);
	void setNavigation(bool newValue);
	void setParentSelect(bool newValue);
	void setLoadingObject(GameObject newValue);
	void setAllRenderers(Component[] newValue);
	void setP(Vector3 newValue);
	void setQ(Vector3 newValue);
	
	void setJoystickEnabled(bool newValue);
	
	/// <summary>
	/// mobileControlFunctions compares a material's shader with the result of getTransSecretShader,
	/// reached through refMan.main_VB(), to tell whether an object is transparent.
	/// </summary>
	Shader getBumpSecretShader();
	Shader getTransSecretShader();
	Shader getRevealSecretShader();
	Shader getSecretShader();
	
	/// <summary>
	/// Gender is plain text, so every comparison depends on the exact spelling.
	/// </summary>
	string getGender();
	void setGender(string inValue);
}
