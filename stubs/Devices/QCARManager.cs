// Stand-in for the AR tracker's manager singleton: holds the world-center mode.
using UnityEngine;

public class QCARManager
{
	static QCARManager sInstance;

	public static QCARManager Instance
	{
		get
		{
			if (sInstance == null) sInstance = new QCARManager();
			return sInstance;
		}
	}

	public QCARBehaviour.WorldCenterMode WorldCenterMode = QCARBehaviour.WorldCenterMode.FIRST_TARGET;

	public static void Reset()
	{
		sInstance = null;
	}
}
