/*
 * Holds app-wide state in one lazily created instance. Instance creates it on first access under a
 * lock, so concurrent first reads share one object. It is not a MonoBehaviour, so Unity never
 * calls its Start.
 */
using UnityEngine;

public class AppSingleton
{
    private AppSingleton() { }

    private static AppSingleton instance = null;
    private static readonly object padlock = new object();

    public static AppSingleton Instance
    {
        get
        {
            lock (padlock)
            {
                if (instance == null)
                {
                    instance = new AppSingleton();
                }

                return instance;
            }
        }
    }

    void Start()
    {

    }

    // 시나리오 종류(study, exam)
    public int KindOfScenario;
    // Designed scenario number
    public int StudyScenarioNum;

    //first time to execute thise app
    public bool FirstTimeExecute;

    public bool RealMenuOpened;
}
