// Intro scene: the title screen with its login and guest popups (jobs.md B.1).
using UnityEngine;

public static partial class SceneTable
{
	static void Intro()
	{
		IntroManager intro = Add<IntroManager>(Obj("IntroManager"));
		intro.loginFailMsg = Obj("loginFailMsg", null, false);
		intro.guestLoginPop = Obj("guestLoginPop", null, false);
		intro.loadingAni = Obj("loadingAni", null, false);
	}
}
