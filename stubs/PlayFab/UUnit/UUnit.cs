// Stands in for the rest of PlayFab's UUnit test runner that src/PlayFab/UUnit uses: UUnitTestCase,
// UUnitTestSuite and UUnitTestResult. UUnitTestAttribute and UUnitSkipException are declared in src/,
// which stubs cannot reference, so they are recognised here by their full names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PlayFab.UUnit
{
    public class UUnitTestCase { }

    public class UUnitTestSuite
    {
        readonly List<KeyValuePair<Type, MethodInfo>> mTests = new List<KeyValuePair<Type, MethodInfo>>();
        readonly UUnitTestResult mResults = new UUnitTestResult();
        int mNext;

        /// <summary>
        /// Adds every public [UUnitTest] method of each concrete subclass of pBaseType in the loaded assemblies.
        /// </summary>
        public void FindAndAddAllTestCases(Type pBaseType)
        {
            foreach (var aAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] aTypes;
                try { aTypes = aAssembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { aTypes = e.Types.Where(t => t != null).ToArray(); }
                foreach (var aType in aTypes.Where(t => t.IsClass && !t.IsAbstract && t.IsSubclassOf(pBaseType)).OrderBy(t => t.FullName))
                    foreach (var aMethod in aType.GetMethods(BindingFlags.Public | BindingFlags.Instance).OrderBy(m => m.Name))
                        if (aMethod.GetCustomAttributes(true).Any(a => a.GetType().FullName == "PlayFab.UUnit.UUnitTestAttribute"))
                            mTests.Add(new KeyValuePair<Type, MethodInfo>(aType, aMethod));
            }
        }

        /// <summary>
        /// Runs the next test; true once every test has run.
        /// </summary>
        public bool RunOneTest()
        {
            if (mNext < mTests.Count)
            {
                var aTest = mTests[mNext++];
                Exception aError = null;
                try { aTest.Value.Invoke(Activator.CreateInstance(aTest.Key), null); }
                catch (TargetInvocationException e) { aError = e.InnerException ?? e; }
                catch (Exception e) { aError = e; }
                mResults.Add(aTest.Key.Name + "." + aTest.Value.Name, aError);
            }
            return mNext >= mTests.Count;
        }

        public UUnitTestResult GetResults()
        {
            return mResults;
        }
    }

    public class UUnitTestResult
    {
        int mRun, mPassed, mFailed, mSkipped;
        readonly List<string> mFailures = new List<string>();

        internal void Add(string pTest, Exception pError)
        {
            mRun++;
            if (pError == null)
                mPassed++;
            else if (pError.GetType().FullName == "PlayFab.UUnit.UUnitSkipException")
                mSkipped++;
            else
            {
                mFailed++;
                mFailures.Add(pTest + " failed: " + pError.GetType().Name + ": " + pError.Message);
            }
        }

        public string Summary()
        {
            string aSummary = "UUnit: " + mRun + " run, " + mPassed + " passed, " + mFailed + " failed, " + mSkipped + " skipped";
            foreach (var aFailure in mFailures) aSummary += "\n" + aFailure;
            return aSummary;
        }
    }
}
