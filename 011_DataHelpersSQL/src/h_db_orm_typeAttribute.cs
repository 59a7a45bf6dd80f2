namespace DataHelpers.SQL;

/// <summary>
///<para lang="en">Marks types that belong to the database ORM layer.</para>
///<para lang="ru">Помечает типы, относящиеся к слою ORM базы данных.</para>
///</summary>
[h_db_orm_type]
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Delegate)]
public class h_db_orm_typeAttribute : Attribute
{
}
