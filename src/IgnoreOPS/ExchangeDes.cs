/*
 * Describes one row of the ExchangeDescriptors config. des_key identifies the row, and each Mode_
 * field holds one string variant; the suffixed fields use two-letter codes.
 */
using System;
using PrivoVel.ConfigLoader;

namespace IgnoreOPS
{
    [ConfigKey("ExchangeDescriptors", true)]
    public class ExchangeDes
    {
        public String des_key;
        public String Mode_0;
        public String Mode_1;    
        public String Mode_FR;    
        public String Mode_DE;    
        public String Mode_ES;    
        public String Mode_PT;    
        public String Mode_JA;    
        public String Mode_KO;
        public String Mode_RU;    
        public String Mode_ID;
    }

}
