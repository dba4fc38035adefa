/*
 * Holds one static, reassignable string naming the CNC Type parameter.
 */
using System;

namespace QuabeNia.CncExporter
{
    public static class CNC_Constanst
    {

        public static String Parameter_CNC_Type = "CNC Type";
    }
}
