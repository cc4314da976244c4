/*
 * Declares three serializable data holders made only of public fields, with no behaviour.
 * ANGLEVSPARAMS pairs one angle with one value. FLIGHTSPECS gathers fixed numbers such as mass,
 * inertia terms, many coefficient fields, deflection limits and speed and RPM bounds. AIRVEH holds
 * a second set of fields for forces, moments, rates, attitude and control positions. Nothing here
 * checks or links the values, so the code that fills and reads them must keep units consistent.
 */
using System;
using UnityEngine;

/// <summary>
/// [Serializable] lets Unity save these public fields and show them in the Inspector when an
/// instance sits in a serialized field of a component.
/// </summary>
[Serializable]
public class ANGLEVSPARAMS
{
    public float angle; 
    public float @params;

}

[Serializable]
public class FLIGHTSPECS 
{
    /// <summary>
    /// With no constructor or initializers, an instance made with new starts with every number at
    /// zero, sName null and both Vector3 fields at (0,0,0).
    /// </summary>
    public int type;
    public string sName;
    public int iclass;
    public double b;
    public double S;
    public double c;
    public double mass;
    public double Ix;
    public double Iy;
    public double Iz;
    public double Ixz;
    public double stall;
    public double horsepwr;
    public double max;
    public double mil;
    public double CDo;
    public double CDa;
    public double CDa_min;
    public double CLo;
    public double CLdalpha;
    public double CLq;
    public double CLa;
    public double CLa_max;
    public double CLde;
    public double CMo;
    public double CMq;
    public double CMa;
    public double CMda;
    public double CMde;
    public double CYb;
    public double CYdx;
    public double CYdr;
    public double CLr;
    public double CLp;
    public double CLda;
    public double CLb;
    public double CLdr;
    public double CNda;
    public double CNb;
    public double CNp;
    public double CNr;
    public double CNdr;
    public double CD_df;
    public double CD_dg;
    public double CM_df;
    public double CM_dg;
    public double CL_df;
    public double def_rud;
    public double def_ail;
    public double def_elev;
    public double def_elevtrim;
    public double trim_elev;
    public double factor_def_r;
    public double factor_def_a;
    public double factor_def_e;
    public float Vs;
    public float Vmo;
    public float Vso;
    public float Vw;
    public int maxRPM;
    public int minRPM;
    public Vector3 pivotPos;
    public Vector3 pivotRot;
    public float AngleGround;
    public float DeltaThrust;
    public double CM_dth;
    public float SpeedVSI;
    public float FactorBrake;
    public float GroundReactionForce;
}

[Serializable]
public class AIRVEH  
{
    public double sideslip;
    public double sideforce;
    public double ang_atk;
    public double d_ang_atk;
    public double lift;
    public double drag;
    /// <summary>
    /// quat is a Vector4 rather than a Quaternion, so using Unity's Quaternion operations means
    /// copying x, y, z and w across.
    /// </summary>
    public Vector4 quat;
    public Vector3 vel_world;
    public Matrix4x4 h_matrix;
    public double sroll;
    public double croll;
    public double sptch;
    public double cptch;
    public double shdg;
    public double roll;
    public double ptch;
    public double chdg;
    public double u;
    public double v;
    public double w;
    public double p;
    public double q;
    public double r;
    public Vector3 euler_angles;
    public Vector3 vwor_wtr;
    public double Vn;
    public double Ve;
    public double Vd;
    public double udot;
    public double vdot;
    public double wdot;
    public double pdot;
    public double qdot;
    public double rdot;
    public double L;
    public double M;
    public double N;
    public double Fx;
    public double Fy;
    public double Fz;
    public double hdg;
    public double gfor;
    public double rpm;
    public double elev;
    public double eltrim;
    public double rud;
    public double ail;
    public double thro;
    public int flaps;
    public int gear;
}
