/*
 * An empty GeneralManager whose behavior comes only from Singleton<GeneralManager>.
 */
using UnityEngine;

public class GeneralManager : Singleton<GeneralManager>
{
}
