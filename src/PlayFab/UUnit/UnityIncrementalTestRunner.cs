using UnityEngine;

namespace PlayFab.UUnit
{
    /// <summary>
    /// Runs every found test case one per frame, logs a summary, then removes its own GameObject.
    /// </summary>
    public class UnityIncrementalTestRunner : MonoBehaviour
    {
        readonly UUnitTestSuite suite = new UUnitTestSuite();

        public void Start()
        {
            suite.FindAndAddAllTestCases(typeof(UUnitTestCase));
        }

        public void Update()
        {
            if (this.suite.RunOneTest()) // Run one test per frame so that we don't hang the app
            {
                var results = this.suite.GetResults();
                Debug.Log(results.Summary());
                // Destroying the object stops further Update calls once all tests have run.
                Destroy(gameObject);
            }
        }
    }
}
