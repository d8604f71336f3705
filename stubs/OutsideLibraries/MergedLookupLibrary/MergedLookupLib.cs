// Stands in for the maker's MergedLookupLibrary: the make/model lookup merged from the markets'
// lookups, with a small built-in data set (four makes with a few models and model groups each).
using System.Collections.Generic;
using System.Linq;
using MergedLookupLibrary.DataModels;

namespace MergedLookupLibrary
{
    public class MergedLookupLib
    {
        // make | mobile.de key | AutoScout24 key | per vehicle class "Class:" then entries split by ';',
        // a group as "Name=model,model". Model keys are the make's key plus a running number (mobile.de
        // two digits, AutoScout24 three digits), group keys the make's key plus 90 + group number.
        private static readonly string[] MakeTable =
        {
            "BMW|1000|5|Car:1er=116i,118i,120d;3er=318i,320d,330i;5er=520d,530i;X3;X5;Z4;i3|Motorbike:R 1250 GS;S 1000 RR",
            "Audi|1100|6|Car:A3=A3,S3,RS3;A4=A4,S4,RS4;A6=A6,S6;Q5;Q7;TT;e-tron",
            "Volkswagen|1200|7|Car:Golf=Golf,Golf GTI,Golf Variant;Passat=Passat,Passat Variant;Polo;Tiguan;Touran;up!",
            "Mercedes-Benz|1300|8|Car:A-Klasse=A 180,A 200;C-Klasse=C 200,C 220,C 63 AMG;E-Klasse=E 220,E 350;GLC;Sprinter;Vito",
        };

        private readonly List<Make> makes;

        public MergedLookupLib()
        {
            makes = MakeTable.Select(CreateMake).ToList();
        }

        private static Make CreateMake(string row)
        {
            var parts = row.Split('|');
            string makeKey = parts[1], makeAsKey = parts[2];
            int modelNumber = 0, groupNumber = 0;
            var models = new List<Models>();
            var groups = new List<ModelGroup>();
            foreach (var classSection in parts.Skip(3))
            {
                var classParts = classSection.Split(':');
                var classModels = new List<Model>();
                foreach (var entry in classParts[1].Split(';'))
                {
                    var groupParts = entry.Split('=');
                    var entryModels = groupParts.Last().Split(',').Select(name =>
                    {
                        modelNumber++;
                        return new Model(name, makeKey + modelNumber.ToString("00"), makeAsKey + modelNumber.ToString("000"));
                    }).ToList();
                    classModels.AddRange(entryModels);
                    if (groupParts.Length > 1)
                    {
                        groupNumber++;
                        groups.Add(new ModelGroup(groupParts[0], makeKey + (90 + groupNumber), makeAsKey + (90 + groupNumber), entryModels));
                    }
                }
                models.Add(new Models(classParts[0], classModels));
            }
            return new Make(parts[0], makeKey, makeAsKey, models, groups);
        }

        /// <summary>
        /// All makes, as a new list of the same Make instances on every call.
        /// </summary>
        public List<Make> GetMakes()
        {
            return makes.ToList();
        }
    }
}
