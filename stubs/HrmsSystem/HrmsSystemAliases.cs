// Points the name Marshal, in the projects that release the middleware's objects with
// Marshal.ReleaseComObject, at the stand-in's HrmsSystem.Interop.Marshal (the objects are managed
// stand-ins, not COM objects); aliases win over the imported System.Runtime.InteropServices.
global using Marshal = HrmsSystem.Interop.Marshal;
