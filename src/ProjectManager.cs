using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The three teams' queues and current projects. checkdate runs once a game day: employees come
/// back from time away, free teams take their next queued project, each present member adds points
/// to its team's project, and a project whose end date has come is finished.
/// </summary>
public class ProjectManager : MonoBehaviour
{
	public static ProjectManager me;
	public Queue<Project> team1Queue = new Queue<Project>();
	public Queue<Project> team2Queue = new Queue<Project>();
	public Queue<Project> team3Queue = new Queue<Project>();
	public Project[] teamProjects = new Project[3];
	public bool[] teamWorking = new bool[3];
	public bool[] projectactive = new bool[3];
	public List<Project> ActiveMMO = new List<Project>();
	/// <summary>
	/// Opened on a finished game, hardware or online game when its window is closed; otherwise the
	/// project waits in the releases list.
	/// </summary>
	public ReleaseGamePanelManager releasepanel;
	_main globs;

	void Awake()
	{
		me = this;
		globs = _main.vars();
		if (globs.loadedgame)
		{
			ProjectManager saved = _SaveManager.LoadProjectManager();
			team1Queue = saved.team1Queue;
			team2Queue = saved.team2Queue;
			team3Queue = saved.team3Queue;
			teamProjects = saved.teamProjects;
			teamWorking = saved.teamWorking;
			projectactive = saved.projectactive;
			ActiveMMO = saved.ActiveMMO;
		}
	}

	/// <summary>
	/// Each unlocked idle team takes its next queued project, which keeps its length from today.
	/// </summary>
	public void checker()
	{
		globs = _main.vars();
		Queue<Project>[] queues = new Queue<Project>[] { team1Queue, team2Queue, team3Queue };
		for (int i = 0; i < 3; i++)
		{
			if (globs.teamsunlocked[i] && !teamWorking[i] && queues[i].Count > 0)
			{
				Project p = queues[i].Dequeue();
				p.endDate = globs.day + p.endDate - p.startDate;
				p.startDate = globs.day;
				teamProjects[i] = p;
				teamWorking[i] = true;
			}
		}
	}

	public void checkdate()
	{
		globs = _main.vars();
		for (int i = 0; i < globs.EmployeeData.Count; i++)
		{
			EmployeeData e = globs.EmployeeData[i];
			if (e.isaway && globs.day >= e.awayuntil)
			{
				e.isaway = false;
				e.training = false;
				e.certifiying = false;
			}
		}
		checker();
		for (int t = 0; t < 3; t++)
		{
			if (!teamWorking[t])
				continue;
			Project p = teamProjects[t];
			for (int i = 0; i < globs.EmployeeData.Count; i++)
			{
				EmployeeData e = globs.EmployeeData[i];
				if (e.team != t || e.isaway)
					continue;
				// A day's points: tech from stat 0 (dev), the other three split by the project's
				// sliders; stat 3 (speed) adds up to double. A 0.5 all-round member makes 3 tech and
				// 15 others a day.
				float speed = 1f + e.stats[3];
				p.generatedPoints[0] += Mathf.RoundToInt(e.stats[0] * 4f * speed);
				for (int k = 1; k < 4; k++)
					p.generatedPoints[k] += Mathf.RoundToInt(p.barvalues[k - 1] * 10f * speed);
				if (e.av.gameObject != null && locationnavigator.me != null && Ash.BubblePoolManager.instance != null)
					e.av.CreateBubble(Random.Range(0, 4));
			}
			if (globs.day >= p.endDate)
				finish(t, p);
		}
	}

	/// <summary>
	/// Files the finished project by type: games, online games and hardware wait for release;
	/// engines are ready at once. Every team member counts it.
	/// </summary>
	void finish(int t, Project p)
	{
		for (int i = 0; i < globs.EmployeeData.Count; i++)
		{
			if (globs.EmployeeData[i].team == t)
				globs.EmployeeData[i].projectcompletions[p.type]++;
		}
		teamWorking[t] = false;
		if (p.type == 1)
		{
			p.releasestatus = 2;
			globs.completedGameEngines.Add(p);
		}
		else
		{
			p.releasestatus = 1;
			if (p.type == 2)
			{
				globs.completedHardware.Add(p);
				ReleasedProjectHandler.me.addPending(false, globs.completedHardware.Count - 1);
			}
			else
			{
				globs.completedVideoGames.Add(p);
				ReleasedProjectHandler.me.addPending(true, globs.completedVideoGames.Count - 1);
				if (p.type == 3)
					ActiveMMO.Add(p);
			}
			if (!releasepanel.transform.parent.parent.gameObject.activeSelf)
				releasepanel.open(p);
		}
		checker();
	}
}
